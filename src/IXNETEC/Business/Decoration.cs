/*
 * Describes a decoration catalogue entry with lazily built text keys and a helper that picks the
 * sprite name for each slot, plus the slot type names with their UI keys and sort order. Name,
 * SellDialog and DecorationTypeKey each build their key on first read and cache it, so changing
 * DecorationId or DecorationType after a read leaves the cached key out of date. Some slot type
 * strings contain spaces, such as "Decoration Piece", and GetDecorationTypeKey maps them to key
 * suffixes without spaces.
 */
namespace IXNETEC.Business
{
    public class Decoration
    {
        public int DecorationId { get; set; }
        public int PrefabId { get; set; }
        private string _nameKey;
	    /// <summary>
	    /// Returns a localisation key built from the id rather than display text; for example,
	    /// DecorationId 12 gives "DecorationName12".
	    /// </summary>
	    public string Name
	    {

		    get {
			    if (_nameKey == null) {
				    _nameKey = string.Format("DecorationName{0}", DecorationId);
			    }
			    return _nameKey;
			}
        }
        public int Sequence { get; set; }
        public string Description { get; set; }
        private string _sellDialogKey;
	    /// <summary>
	    /// Built the same way as Name; DecorationId 12 gives "DecorationSellDialog12".
	    /// </summary>
	    public string SellDialog {

		    get {
			    if (_sellDialogKey == null) {
				    _sellDialogKey = string.Format("DecorationSellDialog{0}", DecorationId);
			    }
			    return _sellDialogKey;
			}
        }
        public string DecorationType { get; set; }
        private string _decorationTypeKey;
	    public string DecorationTypeKey {

		    get
		    {
			    if (_decorationTypeKey == null)
			    {
				    // The class name is fully qualified because, inside this class, the simple
				    // name DecorationType means the string property. An unknown type gives
				    // string.Empty, which stays cached because only null triggers a rebuild.
				    _decorationTypeKey = IXNETEC.Business.DecorationType.GetDecorationTypeKey(DecorationType);
			    }
			    return _decorationTypeKey;
		    }
        }
        public bool CanRemove { get; set; }
        public bool Default { get; set; }
        public bool TraderOnly { get; set; }
        public string Image { get; set; }
        public string Prefab { get; set; }
        public string CurrencyType { get; set; }
        public long CurrencyAmount { get; set; }

        public float MinDiscount { get; set; }
        public float MaxDiscount { get; set; }
        public string EarnCurrencyType { get; set; }
        public int EarnCurrencyAmount { get; set; }
        public int EarnCooldownTime { get; set; }
        public float DecorationTraderChance { get; set; }
        public int ThemeId { get; set; }
        public int SkillId { get; set; }
        public float SkillAmount { get; set; }
        public int SkillRank { get; set; }
        public int WorldMapId { get; set; }
        public bool NewPlayerOnly { get; set; }
        /// <summary>
        /// Desk, Computer and Chair use the front-facing sprite, so Image "desk_a" gives
        /// "desk_a_front". A Boss Spot adds "_chair" only when isBossChair is true. Every other
        /// type, including null, returns Image unchanged.
        /// </summary>
        public string GetDisplayImageName(bool isBossChair = false)
        {
            switch (DecorationType)
            {
                case IXNETEC.Business.DecorationType.Desk:
                case IXNETEC.Business.DecorationType.Computer:
                case IXNETEC.Business.DecorationType.Chair:
                    return Image + "_front";
                case IXNETEC.Business.DecorationType.BossSpot:
                    if (isBossChair)
                        return Image + "_chair";
                    else
                        return Image;
                default:
                    return Image;
            }
        }



    }

    public class DecorationType
    {
	    public const string Desk = "Desk";
	    public const string Computer = "Computer";
	    public const string Entertainment = "Entertainment";
	    public const string DecorationPiece = "Decoration Piece";
	    public const string WallPiece = "Wall Piece";
	    public const string OfficePiece = "Office Piece";
	    public const string OfficeCompanion = "Office Companion";
	    public const string Chair = "Chair";
	    public const string FortuneSpot = "Fortune Spot";
	    public const string Mat = "Mat";
	    public const string BossSpot = "Boss Spot";
	    public const string BossFailSpot = "Boss Fail Spot";
	    public const string Background = "Background";

	    /// <summary>
	    /// Lists all thirteen constants in declaration order, which is not the order
	    /// GetDecorationTypeOrder ranks them in.
	    /// </summary>
	    public static string[] DecorationTypeArr = { Desk, Computer, Entertainment, DecorationPiece, WallPiece, OfficePiece, OfficeCompanion, Chair, FortuneSpot, Mat, BossSpot, BossFailSpot, Background };

	    /// <summary>
	    /// Matches the stored strings exactly, spaces included, so "DecorationPiece" without its
	    /// space returns string.Empty.
	    /// </summary>
	    public static string GetDecorationTypeKey(string type)
	    {
		    if (type == DecorationType.Desk) {
			    return "UI_Decoration_Desk";
		    } else if (type == DecorationType.Computer) {
			    return "UI_Decoration_Computer";
		    } else if (type == DecorationType.Entertainment) {
			    return "UI_Decoration_Entertainment";
		    } else if (type == DecorationType.DecorationPiece) {
			    return "UI_Decoration_DecorationPiece";
		    } else if (type == DecorationType.WallPiece) {
			    return "UI_Decoration_WallPiece";
		    } else if (type == DecorationType.OfficePiece) {
			    return "UI_Decoration_OfficePiece";
		    } else if (type == DecorationType.OfficeCompanion) {
			    return "UI_Decoration_OfficeCompanion";
		    } else if (type == DecorationType.Chair) {
			    return "UI_Decoration_Chair";
		    } else if (type == DecorationType.FortuneSpot) {
			    return "UI_Decoration_FortuneSpot";
		    } else if (type == DecorationType.Mat) {
			    return "UI_Decoration_Mat";
		    } else if (type == DecorationType.BossSpot) {
			    return "UI_Decoration_BossSpot";
		    } else if (type == DecorationType.BossFailSpot) {
			    return "UI_Decoration_BossFailSpot";
		    } else if (type == DecorationType.Background) {
			    return "UI_Decoration_Background";
		    }
		    return string.Empty;
	    }
	    /// <summary>
	    /// Gives a sort rank for grouping by slot, from Computer at 1 to Background at 13. Null or
	    /// unknown types get 0, so they come before every known type in an ascending sort.
	    /// </summary>
	    public static int GetDecorationTypeOrder(string decorationType) {
		    switch (decorationType)
		    {
			    case DecorationType.Computer:
				    return 1;
			    case DecorationType.Desk:
				    return 2;
			    case DecorationType.Chair:
				    return 3;
			    case DecorationType.BossSpot:
				    return 4;
			    case DecorationType.BossFailSpot:
				    return 5;
			    case DecorationType.FortuneSpot:
				    return 6;
			    case DecorationType.Entertainment:
				    return 7;
			    case DecorationType.DecorationPiece:
				    return 8;
			    case DecorationType.WallPiece:
				    return 9;
			    case DecorationType.OfficePiece:
				    return 10;
			    case DecorationType.OfficeCompanion:
				    return 11;
			    case DecorationType.Mat:
				    return 12;
			    case DecorationType.Background:
				    return 13;
			    default:
				    return 0;
		    }
	    }

    }
}
