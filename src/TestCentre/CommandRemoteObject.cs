/*
 * Remoting command endpoint published by RemotingHost; callers get a proxy. Each method returns a
 * fixed value regardless of input: TakeScreenShot an empty string, WebCamShot null, CloseWebCam
 * nothing, and every bool method true.
 */
using System;

namespace TestCentre
{
    internal class CommandRemoteObject : MarshalByRefObject
    {
        #region REMOTING METHOD
        /** 
         * REMOTING METHOD
         **/
        public string TakeScreenShot()
        {
            return cst_.Empty;
        }

        public bool LogoutTest()
        {
            return true;
        }

        public string WebCamShot(float camRelativeSize, string alignment)
        {
            return null;
        }

        public void CloseWebCam()
        {

        }

        public bool SubmitTest()
        {
            return true;
        }

        public bool CloseApplication()
        {
            return true;
        }

        public bool RestartApplication()
        {
            return true;
        }

        public bool RestartDevice()
        {
            return true;
        }

        public bool ShutdownDevice()
        {
            return true;
        }
        #endregion
    }
}
