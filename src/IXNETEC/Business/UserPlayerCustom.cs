/*
 * Tracks one customization item's ownership as a code in Owned: 0 is neither claimable nor owned,
 * 1 is claimable, and 2 is owned. SetCanClaim moves only 0 to 1, so it never downgrades an owned
 * item, while SetOwned sets 2 from any value. None of these raise PropertyChanged.
 */
using System.ComponentModel;

namespace IXNETEC.Business
{
    #region UserPlayerCustom
    public class UserPlayerCustom : INotifyPropertyChanged
    {
        public int PlayerCustomId { get; set; }

        public int Owned { get; set; }

        public bool Wear { get; set; }
        public PlayerCustom PlayerCustom { get; set; }
        public bool IsOwned()
        {
            return Owned == 2;
        }
        public bool CanClaim()
        {
            return Owned == 1;
        }
        public void SetCanClaim()
        {
            if (Owned == 0)
                Owned = 1;
        }
        public void SetOwned()
        {
            Owned = 2;
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
    #endregion
}
