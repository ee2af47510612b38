using System.Collections;

namespace PeltaNo
{
    /// <summary>
    /// The constructor of ctrlChannelBlacklist: builds the designed controls and the two lists
    /// of check boxes, in channel order, that the mask handlers walk.
    /// </summary>
    public partial class ctrlChannelBlacklist
    {
        public ctrlChannelBlacklist()
        {
            InitializeComponent();

            m_ChkActualList = new ArrayList(new object[]
            {
                chkActual0, chkActual1, chkActual2, chkActual3, chkActual4,
                chkActual5, chkActual6, chkActual7, chkActual8, chkActual9,
                chkActual10, chkActual11, chkActual12, chkActual13, chkActual14
            });

            m_ChkAfterRestartList = new ArrayList(new object[]
            {
                chkAfterRestart0, chkAfterRestart1, chkAfterRestart2, chkAfterRestart3, chkAfterRestart4,
                chkAfterRestart5, chkAfterRestart6, chkAfterRestart7, chkAfterRestart8, chkAfterRestart9,
                chkAfterRestart10, chkAfterRestart11, chkAfterRestart12, chkAfterRestart13, chkAfterRestart14
            });

            SetMinSize(Width, Height);
        }
    }
}
