/*
 * Maps lender_class_type_unlock rows, each naming a lender class and describing it, with an unlock
 * requirement given as a type string plus a long amount.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC
{
    namespace Models
    {
        namespace DB
        {
            [Table("lender_class_type_unlock")]
            public class LenderClassTypeUnlock : Melsatra.Data.IDataAccessObject
            {
                /// <summary>
                /// The class type number itself is the AutoIncrement key, so inserted rows receive
                /// database-assigned type numbers instead of values chosen in code.
                /// </summary>
                [AutoIncrement, PrimaryKey, Column("lender_class_type")]
                public int LenderClassType { get; set; }
				
				[Column("lender_class_name")]
				public string LenderClassName { get; set; }
				
				[Column("lender_class_description")]
				public string LenderClassDescription { get; set; }
				
				[Column("requirement_type")]
				public string RequirementType { get; set; }
				
				[Column("requirement_amount")]
				public long RequirementAmount { get; set; }

            }
        }
    }
}
