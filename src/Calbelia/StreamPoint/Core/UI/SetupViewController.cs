/*
 * Drives a sequence of setup views on top of ViewControllerBase and skips any view whose
 * IsSetupRequired is false when moving to the first, next or previous view. Attach builds the
 * view's command panel from the name in its DialogInfo and hands it to the SetupView. It then
 * subscribes to the panel's Cancel, Next, Ok, Previous and Help events, and Detach unsubscribes
 * them. Each panel event is relayed to this controller's matching public event, keeping the
 * panel's own sender and arguments. Attach and Detach cast the view to SetupView, so any other
 * view type throws InvalidCastException there.
 */
using System;


namespace Calbelia.StreamPoint.Core.UI
{
   /// <summary>
   /// Controller for the SetupView.
   /// </summary>
   public class SetupViewController : ViewControllerBase
   {
      #region EventHandler
      /// <summary>
      /// Backing delegates for the public events: the add and remove accessors combine handlers
      /// into them, and the Raise methods invoke them.
      /// </summary>
      private EventHandler m_EventHandlerOnCancel;
      private EventHandler m_EventHandlerOnNext;
      private EventHandler m_EventHandlerOnOk;
      private EventHandler m_EventHandlerOnPrevious;
      private EventHandler m_EventHandlerOnHelp;
		#endregion

		#region Constructor
      public SetupViewController()
         : base()
      {
      }
      #endregion

      #region Overrided methods
		/// <summary>
		/// base.Attach runs first. Then the panel named by DialogInfo.CommandPanelName is created
		/// and passed to the view, and the panel read back from the view is the one whose events
		/// get wired.
		/// </summary>
		public override void Attach(ViewBase aView, int aIndex)
      {
         base.Attach(aView, aIndex);


         // do command panel controller attach
         ((SetupView)aView).SetCommandPanel(GetCommandPanel(aView.DialogInfo.CommandPanelName));
			ICommandPanel commandPanel = ((SetupView)aView).m_commandPanel;
			commandPanel.OnCancel +=    new EventHandler(RaiseOnCancel);
         commandPanel.OnNext +=      new EventHandler(RaiseOnNext);
         commandPanel.OnOk +=        new EventHandler(RaiseOnOk);
         commandPanel.OnPrevious +=  new EventHandler(RaiseOnPrevious);
         commandPanel.OnHelp +=      new EventHandler(RaiseOnHelp);
      }


      public override void Detach(ViewBase aView)
      {
         base.Detach(aView);

         // do command panel controller detach
         ICommandPanel commandPanel = ((SetupView)aView).m_commandPanel;
			// A new delegate for the same instance and method equals the one added in Attach, so
			// this removes it.
			commandPanel.OnCancel -=    new EventHandler(RaiseOnCancel);
			commandPanel.OnNext -=      new EventHandler(RaiseOnNext);
			commandPanel.OnOk -=        new EventHandler(RaiseOnOk);
			commandPanel.OnPrevious -=  new EventHandler(RaiseOnPrevious);
         commandPanel.OnHelp -=      new EventHandler(RaiseOnHelp);
      }



      public override ViewBase GetFirst()
      {
			// The as cast turns a non-SetupView first view into null, and that null is returned as
			// is.
			SetupView setupView = base.GetFirst() as SetupView;

         // When the first view needs no setup, the search goes on forward from it through GetNext.
         if (setupView == null)
         {
            // no setup view
            return setupView;
         }
         else
         {
            // otherwise
            if (setupView.IsSetupRequired)
            {
               // setup  is requried 
               return setupView;
            }
            else
            {
               // setup is not requried
               return GetNext();
            }
         }
      }


      public override ViewBase GetNext()
      {
			SetupView				setupView;
         setupView = base.GetNext() as SetupView;
			// Steps forward until a view needs setup: with view A not required followed by B
			// required, A is skipped and B is returned. A null from the base, or a view that is
			// not a SetupView, ends the walk with null.
			while(setupView != null)
			{
				if(setupView.IsSetupRequired == true)
				{
					return setupView;
				}
				else
				{
					setupView = base.GetNext() as SetupView;
				}
			}

         return null;
      }


      public override ViewBase GetPrevious()
      {
			SetupView setupView;
			// Same walk as GetNext, but backwards through the base's GetPrevious.
			setupView = base.GetPrevious() as SetupView;
			while(setupView != null)
			{
				if(setupView.IsSetupRequired == true)
				{
					return setupView;
				}
				else
				{
					setupView = base.GetPrevious() as SetupView;
				}
      }

         return null;

		}
      #endregion

      #region Events
      public event EventHandler OnCancel
      {
			// Synchronized locks this instance around add and remove, so two threads subscribing
			// at once do not lose a handler.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
         {
            m_EventHandlerOnCancel += value;
         }

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
         {
            m_EventHandlerOnCancel -= value;
         }
      }


      public event EventHandler OnNext
      {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
         {
            m_EventHandlerOnNext += value;
         }

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
         {
            m_EventHandlerOnNext -= value;
         }
      }


      public event EventHandler OnOk
      {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
         {
            m_EventHandlerOnOk += value;
         }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
         {
            m_EventHandlerOnOk -= value;
         }
      }


      public event EventHandler OnPrevious
      {
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
         add
         {
            m_EventHandlerOnPrevious += value;
         }

         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
         remove
         {
            m_EventHandlerOnPrevious -= value;
         }
      }


      public event EventHandler OnHelp
      {
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
         add
         {
            m_EventHandlerOnHelp += value;
         }

         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
         remove
         {
            m_EventHandlerOnHelp -= value;
         }
      }
      #endregion

      #region Private methods
      private void RaiseOnCancel(object sender, EventArgs e)
      {
			// Passes on the panel's own sender and arguments, and does nothing when there are no
			// subscribers.
			if(m_EventHandlerOnCancel != null)
				m_EventHandlerOnCancel(sender, e);
      }


      private void RaiseOnNext(object sender, EventArgs e)
      {
			if(m_EventHandlerOnNext != null)
				m_EventHandlerOnNext(sender, e);
		}


      private void RaiseOnOk(object sender, EventArgs e)
      {
			if(m_EventHandlerOnOk != null)
            m_EventHandlerOnOk(sender, e);
      }


		private void RaiseOnPrevious(object aSender, EventArgs aArgs)
		{
			if(m_EventHandlerOnPrevious != null)
				m_EventHandlerOnPrevious(aSender, aArgs);
		}


		private void RaiseOnHelp(object aSender, EventArgs aArgs)
      {
			if(m_EventHandlerOnHelp != null)
            m_EventHandlerOnHelp(aSender, aArgs);
		}


		/// <summary>
		/// Maps a command panel name to a new instance of that panel type; every call creates a
		/// fresh panel.
		/// </summary>
		private CommandPanelBase GetCommandPanel(string typeName)
		{
			if(typeName == null)
			{
				return null;
			}

			// IsInterned returns the pooled string equal to typeName, or null when no equal string
			// is pooled; a null result matches none of the names below.
			string uniqueTypeName = string.IsInterned(typeName);

			if(uniqueTypeName == "OkOnlyCommandPanel")
			{
				return (CommandPanelBase)(new OkOnlyCommandPanel());
			}

			if(uniqueTypeName == "CancelOnlyCommandPanel")
			{
				return (CommandPanelBase)(new CancelOnlyCommandPanel());
			}

			if (uniqueTypeName == "OkCancelCommandPanel")
			{
				return (CommandPanelBase)(new OkCancelCommandPanel());
			}

			if (uniqueTypeName == "OkCancelHelpCommandPanel")
			{
				return (CommandPanelBase)(new OkCancelHelpCommandPanel());
			}

			if (uniqueTypeName == "NextCancelHelpCommandPanel")
			{
				return (CommandPanelBase)(new NextCancelHelpCommandPanel());
			}

			if (uniqueTypeName == "PreviousNextCancelCommandPanel")
			{
				return (CommandPanelBase)(new PreviousNextCancelCommandPanel());
			}

			if (uniqueTypeName == "PreviousNextCancelHelpCommandPanel")
			{
				return (CommandPanelBase)(new PreviousNextCancelHelpCommandPanel());
			}

			if (uniqueTypeName == "PreviousFinishHelpCommandPanel")
			{
				return (CommandPanelBase)(new PreviousFinishHelpCommandPanel());
			}

			// An unknown panel name gives null.
			return null;
		}
		#endregion
	}
}
