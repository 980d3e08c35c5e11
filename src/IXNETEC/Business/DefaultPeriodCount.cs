/*
 * A row that pairs a total payment count and a payment count with a float chance; this class sets
 * no relation between them.
 */
namespace IXNETEC.Business {

    public class DefaultPeriodCount {

        public int DefaultPeriodCountId { get; set; }
        public int TotalPaymentCount { get; set; }
        public int PaymentCount { get; set; }
        public float Chance { get; set; }
    }
}
