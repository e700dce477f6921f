/*
 * Declares a command panel contract: four read-write flags for previous, next, cancel and help, a
 * settable accept button, and five events.
 */
using System;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Core.UI
{
    public interface   ICommandPanel
    {
        bool CanGoPrevious
        {
            get;
            set;
        }

        bool CanGoNext
        {
            get;
            set;
        }

        bool CanCancel
        {
            get;
            set;
        }

        bool CanHelp
        {
            get;
            set;
        }

        Button AcceptButton
        {
            get;
            set;
        }

        /// <summary>
        /// Ok has its own event but no matching Can flag, unlike the other four commands.
        /// </summary>
        event EventHandler  OnOk;
        event EventHandler  OnPrevious;
        event EventHandler  OnCancel;
        event EventHandler  OnNext;
        event EventHandler  OnHelp;
    }
}
