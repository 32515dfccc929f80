using LORVETIX;
using UnityEngine;

namespace ZALMENIA
{
    /// <summary>
    /// Base for services that run offline, connect online, or do a first upload. Each setter logs
    /// the status change, and LORVETIX_Center.Update reads the status to sequence start-up.
    /// </summary>
    public abstract class LORVETIX_Service
    {

        public string serviceName;

        private LORVETIX_status _status;


        #region Service methods

        public abstract void offlineInitialisation();

        public abstract void onlineInitialisation();

        public abstract void firstUpload();
        #endregion


        public LORVETIX_status status
        {
            get { return _status; }
            // Every assignment logs, even when the value is unchanged.
            set
            {
                _status = value;

                LORVETIX_Center.DebugLog("[" + serviceName + "] Status changed to : " + LORVETIXStatusToString());

            }
        }

        public string LORVETIXStatusToString()
        {
            switch (status)
            {
                case LORVETIX_status.offline:
                    return "offline";
                case LORVETIX_status.connected:
                    return "connected";
                case LORVETIX_status.connecting:
                    return "connecting";
                case LORVETIX_status.firstUpload:
                    return "first upload";
                default:
                    return "unknown";
            }
        }
    }
}
