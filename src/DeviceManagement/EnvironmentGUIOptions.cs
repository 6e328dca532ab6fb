/*
 * Mutable settings for a DTM window: DTM id, caption, whether it may be resized, and its window
 * callback. DeviceViewPresenter.Initialize reads Caption for the view title, and its Sizable
 * setter writes IsSizable.
 */
using OEMFDTContainer.Runtime.Callbacks;


namespace PowerSuite.ApplicationBase.Module.DeviceManagement
{
    public class EnvironmentGUIOptions
    {
        private string dtmID = string.Empty;
        private string caption = string.Empty;
        private bool isSizable;
        private IEnvironmentWindowCallback callBack;

        /// <summary>
        /// The constructor overwrites all four fields, so a null argument replaces the empty-string
        /// default.
        /// </summary>
        public EnvironmentGUIOptions(string dtmID, string caption, bool isSizable, IEnvironmentWindowCallback callBack)
        {
            this.dtmID = dtmID;
            this.caption = caption;
            this.isSizable = isSizable;
            this.callBack = callBack;
        }

        public string DtmID
        {
            get { return dtmID; }
            set { dtmID = value; }
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        public bool IsSizable
        {
            get { return isSizable; }
            set { isSizable = value; }
        }

        public IEnvironmentWindowCallback CallBack
        {
            get { return callBack; }
            set { callBack = value; }
        }
    }
}
