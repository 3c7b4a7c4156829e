/*
 * Relays data to the UI through static events. TrasferDataFromInstumenToUI and TrasferToUiGrd
 * raise their event only when it has subscribers and swallow any exception, so a handler that
 * throws stops the handlers after it while the caller carries on.
 */
using System;

namespace Gloss_Global
{
    public class MyDelegateEvent
    {
        public static event TrasferDataToUI TrasferDataFromInstument;
        public static event Action<MeasurementParameters> AddMPToUIGrd;
        public static Action SetConnected;

        #region
        public static void TrasferDataFromInstumenToUI(ProtocolType itype,bool isOk, object obj = null)
        {
            try
            {
                if (TrasferDataFromInstument != null)
                    TrasferDataFromInstument(itype,isOk, obj);
            }
            catch { }
        }

        public static void TrasferToUiGrd(MeasurementParameters mp)
        {
            try
            {
                if (AddMPToUIGrd != null)
                    AddMPToUIGrd(mp);
            }
            catch { }
        }

        #endregion
    }
}
