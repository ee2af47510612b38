// Stand-in for the host SDK manager XPComponent.DDSDK1Manager.DDSDKManager (outside code, no
// package is served): the host that runs the device driver inside the DTM. It hands the driver
// its communication object, the device description information, message boxes and progress,
// and the driver's requests to go online. The DTM hosts it as its component "SDKManager"
// (CWGenericBase.IComponent), connects it to its own communication (Communication) and answers
// the driver's messages (Answer, default: the default button).
using System;
using SDKTYPELIBLib;

namespace XPComponent.DDSDK1Manager
{
    public class DDSDKManager : ISDKManager, ISDKUserInteraction, ISDKOnlineRequest, ISDKDDInformation, CWGenericBase.IComponent
    {
        /// <summary>Transaction result when there is no communication to the device.</summary>
        public const int NoConnection = 1;

        /// <summary>The communication that carries the driver's HART commands; null while offline.</summary>
        public ISDKCommServer Communication { get; set; }

        public string LanguageIdentifier { get; set; } = "en";

        public string DataPath { get; set; } = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>Answers a message box (text, buttons, default button); unset, the default button is taken.</summary>
        public Func<string, enumSDKMessageBoxButtonGroup, enumSDKMessageBoxButton, enumSDKMessageBoxButton> Answer { get; set; }

        /// <summary>Raised with the text of every message box.</summary>
        public event Action<string> MessageShown;

        /// <summary>Raised with the text and percent of every progress step.</summary>
        public event Action<string, short> ProgressShown;

        /// <summary>Raised when the driver asks for the online connection.</summary>
        public event Action<string> OnlineRequested;

        public ISDKDDInformation DDInformation
        {
            get { return this; }
        }

        public ISDKCommServer CreateCommunicationObject()
        {
            return new CommServer(this);
        }

        public enumSDKMessageBoxButton MessageBox(string moduleID, string text, enumSDKMessageBoxTypes type, enumSDKMessageBoxButtonGroup buttons, enumSDKMessageBoxButton defaultButton)
        {
            MessageShown?.Invoke(text);
            return Answer != null ? Answer(text, buttons, defaultButton) : defaultButton;
        }

        public void ProgressBar(string moduleID, string text, short percent, bool validValue)
        {
            ProgressShown?.Invoke(text, validValue ? percent : (short)-1);
        }

        public bool PrivateDialogEnabled()
        {
            return true;
        }

        public void RequestOnlineConnection(string moduleID, bool quiet, ISDKAsyncStatus status)
        {
            OnlineRequested?.Invoke(moduleID);
        }

        /// <summary>
        /// The driver's communication object: passes each transaction to the manager's current
        /// communication.
        /// </summary>
        private class CommServer : ISDKCommServer
        {
            private readonly DDSDKManager _manager;

            public CommServer(DDSDKManager manager)
            {
                _manager = manager;
            }

            public int Transaction(string moduleID, int command, byte[] request, out byte responseCode, out byte deviceStatus, out byte[] reply)
            {
                ISDKCommServer communication = _manager.Communication;
                if (communication == null)
                {
                    responseCode = 0;
                    deviceStatus = 0;
                    reply = null;
                    return NoConnection;
                }
                return communication.Transaction(moduleID, command, request, out responseCode, out deviceStatus, out reply);
            }
        }
    }
}
