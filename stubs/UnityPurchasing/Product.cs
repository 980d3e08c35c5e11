// Stand-in for Unity IAP's product (UnityEngine.Purchasing): the product the store plug-in hands to the
// game, with its id, its store listing and, once paid, the transaction's id.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public Product(ProductDefinition definition, ProductMetadata metadata, string transactionID)
        {
            this.definition = definition;
            this.metadata = metadata;
            this.transactionID = transactionID;
        }

        public ProductDefinition definition { get; private set; }

        public ProductMetadata metadata { get; private set; }

        /// <summary>Null until the product is paid.</summary>
        public string transactionID { get; private set; }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id)
        {
            this.id = id;
        }

        public string id { get; private set; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }

        /// <summary>The price as the store lists it for the player's country.</summary>
        public string localizedPriceString { get; private set; }
    }
}
