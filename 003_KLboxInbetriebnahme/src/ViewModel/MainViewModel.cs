/*
 * Drives the whole commissioning UI from one view model that keeps a stack of screen view models;
 * the screen on top is what the window shows. Connect searches USB, picks a device by its name,
 * loads the matching parameter model and removes the connection screen, so the home screen becomes
 * visible. Each button sends a command string to one of two handlers: EditParameterCommand (OK and
 * the value steps) and ChangeViewCommand (Edit, Back, Home, schedule elements). Both handlers
 * branch on that string and on the exact runtime type of SelectedParameter. SelectedParameter is
 * the entry being shown, EditParameter is a shallow copy that receives edits and is written to the
 * device, and ParameterToExitFirst holds an action group whose leave logic must run before
 * navigation leaves it. Writes are normally followed by StoreData, which persists the values to
 * flash and then NVRam on a background task.
 */
using System;
using KLboxInbetriebnahme.Model;
using TALTEDEX.Interface;
using System.Linq;
using TALTEDEX;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using System.Windows;
using System.ComponentModel;
using System.IO.Ports;
using System.Management;
using System.Threading.Tasks;
using KLboxInbetriebnahme.Generic;
using System.Collections.Specialized;
using System.Windows.Input;
using KLboxInbetriebnahme.Commands;

namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The single view model behind the main window. It owns the model, the navigation stack and
    /// all selection state, and every button in the UI reaches the device through its commands.
    /// </summary>
    class MainViewModel : ViewModelBase
    {
		/// <summary>
		/// Replaced as a whole in Connect by the model read from the device's content folder. The
		/// instance made in the constructor only serves the list getters until a device is
		/// connected.
		/// </summary>
		Model.Model KLboxModel;
		/// <summary>
		/// Backing fields that mirror the FactorySettingsUpdateProgress sender.
		/// FactorySettingsUploadProgressChange compares against them so that PropertyChanged is
		/// raised only for values that really changed.
		/// </summary>
		private double _FactoryProgressValue;
        private int _FactoryProgressMin;
        private int _FactoryProgressMax;
        private uint _FactoryProgressState;
        private string _serialNumber;
        private string _serialInputMessage;
        /// <summary>
        /// Public backing field of SubmitDoneVisibility. Writing the field directly skips the
        /// change notification, so bound views would not update; the property must be used.
        /// </summary>
        public bool _submitDoneVisibility;

        /// <summary>
        /// Several paths write this field directly instead of the property. They do this to clear
        /// the selection, which the property setter refuses for null, or to avoid making a new
        /// EditParameter copy.
        /// </summary>
        ParameterBase _selectedParameter;
        /// <summary>
        /// Action group whose leave actions or leave message must run before Back or Home may leave
        /// it. It is set when ChangeView enters such a group and reset to null once a leave path
        /// has completed.
        /// </summary>
        ParameterBase _parameterToExitFirst;
		/// <summary>
		/// Key/value state that the multi-state, dataset and confirmation editors bind to. On OK
		/// its Key is copied into RawValue of the edited copy.
		/// </summary>
		ParameterValueState _selectedValueString;
		/// <summary>
		/// Shared working copy for the schedule screens. Day selection fills it with deep clones,
		/// so edits stay here until OK hands it to the parameter as StoreZp.
		/// </summary>
		ZeitprogrammEdit _selectedZp;

        /// <summary>
        /// Cached lists built on demand. Null means stale: each getter rebuilds its list from
        /// KLboxModel.CompleteParameterList on the next read, which is why navigation code
        /// invalidates them by assigning null.
        /// </summary>
        BindingList<ParameterBase> _childrenOfSelectedParameter;
        BindingList<ParameterBase> _rootGroupsParameter;
        BindingList<ParameterBase> _homeLeftGroupsParameter;
        BindingList<ParameterBase> _homeRightGroupsParameter;
        BindingList<ParameterBase> _parameterGroupsParameter;
        /// <summary>
        /// Navigation stack. Peek is the visible screen and the bottom entry is the home screen,
        /// which PopMenueStack never removes.
        /// </summary>
        ObservableStack<ViewTypeViewModelBase> _viewStack;

        /// <summary>
        /// Starts with Home at the bottom and the connection screen on top. The window therefore
        /// opens on the connection screen, and Back and Home stay hidden while that screen is
        /// anywhere on the stack.
        /// </summary>
        public MainViewModel()
        {
          
            _viewStack = new ObservableStack<ViewTypeViewModelBase>();
            _viewStack.Push(new HomeViewTypeViewModel());
            _viewStack.Push(new ConnectionViewTypeViewModel());

            // Every push or pop re-raises SelectedView. This is how the displayed screen follows
            // the stack without any code announcing it.
            _viewStack.CollectionChanged += new NotifyCollectionChangedEventHandler(_viewStack_CollectionChanged);

			KLboxModel = new Model.Model();

			// SelectedZp must exist before any schedule screen opens, because the OK and edit
			// paths write to SelectedZp.Tag and SelectedElementType without a null check.
			SelectedZp = new ZeitprogrammEdit();
		}
 
		#region Factory_Update
		//Factory_Update
		public double FactoryProgressValue
		{
			get 
            {
                return _FactoryProgressValue;
            }
			set
			{
                _FactoryProgressValue = value;
                OnPropertyChanged("FactoryProgressValue");
			}
		}

        public int FactoryProgressMin
        {
            get
            {
                return _FactoryProgressMin;
            }
            set
            {
                _FactoryProgressMin = value;
                OnPropertyChanged("FactoryProgressMin");
            }
        }
        public int FactoryProgressMax
        {
            get
            {
                return _FactoryProgressMax;
            }
            set
            {
                _FactoryProgressMax = value;
                OnPropertyChanged("FactoryProgressMax");
            }
        }

        /// <summary>
        /// Holds the update state as its integer value. This lets the handler below compare it with
        /// a plain uint.
        /// </summary>
        public uint FactoryProgressState
        {
            get
            {
                return _FactoryProgressState;
            }
            set
            {
                _FactoryProgressState = value;
                OnPropertyChanged("FactoryProgressState");
            }
        }

        /// <summary>
        /// Event handler that relies on sender being a FactorySettingsUpdateProgress; with any
        /// other sender actualProgress is null and the first access throws. Each value goes through
        /// its property only when it differs. For example, a tick that moves Value from 40 to 41
        /// with the same bounds and state raises a single notification, for FactoryProgressValue.
        /// </summary>
        private void FactorySettingsUploadProgressChange(object sender, EventArgs e)
        {
            FactorySettingsUpdateProgress actualProgress = sender as FactorySettingsUpdateProgress;
            if (actualProgress.Progress.Minimum != this._FactoryProgressMin)
            {
                FactoryProgressMin = actualProgress.Progress.Minimum;
            }
            if (actualProgress.Progress.Maximum != this._FactoryProgressMax)
            {
                FactoryProgressMax = actualProgress.Progress.Maximum;
            }
            if (actualProgress.Progress.Value != this._FactoryProgressValue)
            {
                FactoryProgressValue = actualProgress.Progress.Value;
            }
            if ((uint)actualProgress.State != this._FactoryProgressState)
            {
                FactoryProgressState = (uint)actualProgress.State;
            }
        }

        /// <summary>
        /// The serial number typed in on Home; SerialInputCommand 'Save' reports a refused one in
        /// SerialInputMessage.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return _serialNumber;
            }
            set
            {
                _serialNumber = value;
                OnPropertyChanged("SerialNumber");
            }
        }

        public string SerialInputMessage
        {
            get
            {
                return _serialInputMessage;
            }
            set
            {
                _serialInputMessage = value;
                OnPropertyChanged("SerialInputMessage");
            }
        }

		#endregion
		/// <summary>
		/// Registered by Connect as the model's OnDeviceConnectionLost. It rebuilds the initial
		/// Home + connection pair, so the user lands on the connection screen again.
		/// </summary>
		private void DeviceConnectionLost(object sender, EventArgs e)
		{
			_viewStack = new ObservableStack<ViewTypeViewModelBase>();
			_viewStack.Push(new HomeViewTypeViewModel());
			_viewStack.Push(new ConnectionViewTypeViewModel());


            // The removal finds nothing on a freshly created stack. The add is what ties
            // SelectedView notifications to the new stack.
            _viewStack.CollectionChanged -= new NotifyCollectionChangedEventHandler(_viewStack_CollectionChanged);
            _viewStack.CollectionChanged += new NotifyCollectionChangedEventHandler(_viewStack_CollectionChanged);

			// The selection, the pending group and the home lists belong to the lost device's
			// model. The empty name makes the buttons follow the new stack too.
			_selectedParameter = null;
			_parameterToExitFirst = null;
			_homeLeftGroupsParameter = null;
			_homeRightGroupsParameter = null;
			OnPropertyChanged("");
		}
        /// <summary>
        /// Any push or pop may change the top screen, so bindings re-read SelectedView after every
        /// stack change.
        /// </summary>
        void _viewStack_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("SelectedView");

        }

		/// <summary>
		/// True while StoreData's background task stores to flash and NVRam, roughly four seconds
		/// including its sleeps. It is set from that worker thread.
		/// </summary>
		public bool SubmitDoneVisibility
		{
			get
			{
				return _submitDoneVisibility;
			}
			set
			{
                _submitDoneVisibility = value;
				OnPropertyChanged("SubmitDoneVisibility");
			}
		}

        /// <summary>
        /// Setting null is ignored. Code that must clear the selection therefore writes
        /// _selectedParameter and raises the notification itself. A non-null value replaces
        /// EditParameter with a ShallowCopy. The exception is a ParameterScheduleEdit that is not
        /// in day selection: it keeps its existing copy, so a schedule edit in progress keeps its
        /// state when the loops below re-select it.
        /// </summary>
        public ParameterBase SelectedParameter
        {
            get
            {
                return _selectedParameter;
            }
            set
            {
                if (value != null)
                {
                    _selectedParameter = value;

                    //Zeitprogramm
                    if (SelectedParameter.GetType() == typeof(ParameterScheduleEdit))
                    {
                        if (((ParameterScheduleEdit)_selectedParameter).ViewState == ZpViewState_e.ZP_VIEW_STATE_DAY_SELECTION)
                        {
                            this.EditParameter = _selectedParameter.ShallowCopy();
                        }
                    }
                    else if (SelectedParameter.GetType() == typeof(ParameterScheduleCopy))
                    {
                        this.EditParameter = _selectedParameter.ShallowCopy(); 
                    }
                    else
                    {
                        this.EditParameter = _selectedParameter.ShallowCopy(); 
                    }
                    // The children depend on the selected group, so the cache is dropped here.
                    // ChildrenOfSelectedParameter is rebuilt the next time a binding reads it.
                    _childrenOfSelectedParameter = null;
                    OnPropertyChanged("SelectedParameter");
                    OnPropertyChanged("IsOkButtonVisible");
                }

            }
        }

        public ParameterBase ParameterToExitFirst
        {
            get
            {
                return _parameterToExitFirst;
            }
            set
            {
                _parameterToExitFirst = value;
                OnPropertyChanged("ParameterToExitFirst");

            }
        }

        public ParameterValueState SelectedValueString
        {
			get
			{
                return _selectedValueString;
			}
			set
			{
                _selectedValueString = value;
				OnPropertyChanged("SelectedValueString");
			}
		}

        public ZeitprogrammEdit SelectedZp
        {
            get
            {
                return _selectedZp;
            }
            set
            {
				_selectedZp = value;
                OnPropertyChanged("SelectedZp");
            }
        }

        /// <summary>
        /// Hidden when only Home is on the stack, while the connection screen is anywhere on it, or
        /// while a message screen is the element First() yields. A message screen elsewhere on the
        /// stack does not hide it.
        /// </summary>
        public bool IsHomeButtonVisible
        {
            get
            {
                if (ViewStack.Count > 1)
                {
                    if (ViewStack.Where(x => x.GetType() == typeof(ConnectionViewTypeViewModel)).Any())
                    {
                        return false;
                    }

                    if (ViewStack.First().GetType() == typeof(MessageViewTypeViewModel))
                        return false;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Stricter than the Home button: a message screen anywhere on the stack hides Back.
        /// Message flows must therefore be finished with OK before Back is offered again.
        /// </summary>
        public bool IsBackButtonVisible
        {
			get
			{
				if (ViewStack.Count > 1)
				{
                    if (ViewStack.Where(x => x.GetType() == typeof(ConnectionViewTypeViewModel)).Any())
					    {
					        return false;
					    }

                    if (ViewStack.Where(x => x.GetType() == typeof(MessageViewTypeViewModel)).Any()) 
                        return false;
                    
                    return true;
				}
				return false;
			}
        }

        /// <summary>
        /// Derived from exact type matches on SelectedParameter, so a subclass that is not listed
        /// gets no OK button. ParameterFloat asks EditParameter, ParameterKlBoxAutoSuche the selected
        /// entry (whose InputValue its screens edit) for IsLocalOkButtonVisible by name. Every other
        /// listed type always shows OK, and so does any selection while a message screen comes
        /// first on the stack.
        /// </summary>
        public bool IsOkButtonVisible
        {
            get
            {
                if (SelectedParameter != null)
                {
                    if (SelectedParameter.GetType() == typeof(ParameterFloat))
                    {
                        if (EditParameter != null)
                        {
                            // Only a bool result is honoured. A null result falls through to true
                            // after the if, and any non-bool value, such as a string, also yields
                            // true.
                            object ret = ((ParameterFloat)this.EditParameter).GetProperty("IsLocalOkButtonVisible");
                            if (ret != null)
                            {
                                if (ret.GetType() == typeof(bool))
								{
                                    return Convert.ToBoolean(ret);
								}
								else
								{
                                    return true;
								}
							}
                        }

                        return true;
                    }
										if (SelectedParameter.GetType() == typeof(ParameterKlBoxAutoSuche))
										{
												if (EditParameter != null)
												{
														object ret = ((ParameterKlBoxAutoSuche)this.SelectedParameter).GetProperty("IsLocalOkButtonVisible");
														if (ret != null)
														{
																if (ret.GetType() == typeof(bool))
																{
																		return Convert.ToBoolean(ret);
																}
																else
																{
																		return true;
																}
														}
												}

												return true;
										}
                    if (SelectedParameter.GetType() == typeof(ParameterString))
                        return true;

                    if (SelectedParameter.GetType() == typeof(ParameterInbetriebnahmeAbschluss))
                        return true;

                    if (SelectedParameter.GetType() == typeof(ParameterFloatWithMinMaxDependency))
                        return true;

                    if (SelectedParameter.GetType() == typeof(ParameterMultiState))
                        return true;
					
					if (SelectedParameter.GetType() == typeof(ParameterMultiStateWithEnterMsg))
					{
						return true;
					}

					if (SelectedParameter.GetType() == typeof(ParameterVirtualMultiState))
						return true;
                    
                    if (SelectedParameter.GetType() == typeof(ParameterVirtualMultiStateBetriebsart))
						return true;

					if (SelectedParameter.GetType() == typeof(ParameterVirtualMultiStateWithConfirmation))
					{
						return true;
					}
					
					if (SelectedParameter.GetType() == typeof(ParameterVirtualFloat))
                        return true;

                    if (SelectedParameter.GetType() == typeof(ParameterDataset))
                        return true;

					if (SelectedParameter.GetType() == typeof(ParameterTime))
						return true;

					if (SelectedParameter.GetType() == typeof(ParameterDate))
						return true;

					if (SelectedParameter.GetType() == typeof(ParameterIpAdr))
						return true;

                    if (SelectedParameter.GetType() == typeof(ParameterScheduleEdit))
                        return true;

                    if (SelectedParameter.GetType() == typeof(ParameterScheduleShow))
                        return true;

                    if (SelectedParameter.GetType() == typeof(ParameterScheduleCopy))
                        return true;

                    // Placed among the type tests so that a message screen for a type not listed
                    // here, for example a group with an enter message, still gets an OK button to
                    // continue.
                    if (ViewStack.First().GetType() == typeof(MessageViewTypeViewModel))
                        return true;

					if (SelectedParameter.GetType() == typeof(ParameterCodeInput))
						return true;
					if (SelectedParameter.GetType() == typeof(ParameterEnOceanDeviceEdit))
						return true;

                    return false;
                }
                else
                {
                    return false;
                }

            }
            // Stores nothing. Assigning a value that differs from the computed one only asks
            // bindings to re-read the getter.
            set
            {
                if (IsOkButtonVisible != value)
                OnPropertyChanged("IsOkButtonVisible");
            }
        }

        /// <summary>
        /// Persistence runs in the background. A pool task shows the submit indicator, stores to
        /// flash, waits two seconds, stores to NVRam, waits two seconds and hides the indicator.
        /// The caller returns at once, so the navigation after a StoreData call runs while storing
        /// is still in progress.
        /// </summary>
        public void StoreData()
		{
			Task.Factory.StartNew( (vm) => { this.SubmitDoneVisibility = true;  KLboxModel.StoreParameterToFlash(); System.Threading.Thread.Sleep(2000);KLboxModel.StoreParameterToNVRam(); System.Threading.Thread.Sleep(2000); this.SubmitDoneVisibility = false;  }, this);
        }

        /// <summary>
        /// Items shown inside the selected group. An entry is included when it has the same GroupId
        /// and is not one of the listed group types, or when its BaseGroupId equals that GroupId.
        /// Because &amp;&amp; binds tighter than ||, the type filter applies only to the GroupId
        /// part. Example for GroupId 7: a ParameterFloat with GroupId 7 and a ParameterGroup with
        /// BaseGroupId 7 appear, while a ParameterGroup with GroupId 7 and BaseGroupId 3 does not.
        /// Without a selection the list stays empty.
        /// </summary>
        public BindingList<ParameterBase> ChildrenOfSelectedParameter
        {
            get
            {
                if (_childrenOfSelectedParameter == null)
                {
                    _childrenOfSelectedParameter = new BindingList<ParameterBase>();
                    if (SelectedParameter != null)
                    {
                        foreach (ParameterBase param in KLboxModel.CompleteParameterList.Where(x => x.GroupId == SelectedParameter.GroupId && x.GetType() != typeof(ParameterGroup) && x.GetType() != typeof(ParameterHomeRightGroup) && x.GetType() != typeof(ParameterVirtualGroup) && x.GetType() != typeof(ParameterVirtualGroupWithAction) && x.GetType() != typeof(ParameterGroupWithActionAndMsgOnFail) && x.GetType() != typeof(ParameterGroupWithAction) && x.GetType() != typeof(ParameterGroupWithMsgAndAction) && x.GetType() != typeof(ParameterGroupWithEnterMsgIfDisabled) || x.BaseGroupId == SelectedParameter.GroupId))
                        {
                            // Entries that report themselves invisible are left out when the list
                            // is built. A visibility change therefore shows only after the cache
                            // is reset to null.
                            if (param.IsElementVisible)
                                _childrenOfSelectedParameter.Add(param);
                        }
                    }
                }
                return _childrenOfSelectedParameter;
            }
            set
            {
                _childrenOfSelectedParameter = value;
                OnPropertyChanged("ChildrenOfSelectedParameter");
            }
        }

        //Define Root Params
        public BindingList<ParameterBase> RootGroupsParameter
        {
            // Entries with GroupId 0 form the root level. Unlike the child lists, this one is not
            // filtered by visibility and no navigation path resets it; Connect does.
            get
            {
                if (_rootGroupsParameter == null)
                {
                    _rootGroupsParameter = new BindingList<ParameterBase>();
                    foreach (ParameterBase param in KLboxModel.CompleteParameterList.Where(x => x.GroupId == 0))
                        _rootGroupsParameter.Add(param);
                }
                return _rootGroupsParameter;
            }
            set
            {
                _rootGroupsParameter = value;
                OnPropertyChanged("RootGroupsParameter");
            }
        }

        public BindingList<ParameterBase> HomeLeftGroupsParameter
        {
            get
            {
                if (_homeLeftGroupsParameter == null)
                {
                    _homeLeftGroupsParameter = new BindingList<ParameterBase>();
                    // The left home panel takes entries whose BaseGroupId is 1, the right panel
                    // those with 2. Both are built once on first read and kept until their setter
                    // is used or the device is connected or lost.
                    foreach (ParameterBase param in KLboxModel.CompleteParameterList.Where(x => x.BaseGroupId == 1))
                        _homeLeftGroupsParameter.Add(param);
                }
                return _homeLeftGroupsParameter;
            }
            set
            {
                _homeLeftGroupsParameter = value;
                OnPropertyChanged("HomeLeftGroupsParameter");
            }
        }

        public BindingList<ParameterBase> HomeRightGroupsParameter
        {
			
            get
            {
                if (_homeRightGroupsParameter == null)
                {
                    _homeRightGroupsParameter = new BindingList<ParameterBase>();
                    foreach (ParameterBase param in KLboxModel.CompleteParameterList.Where(x => x.BaseGroupId == 2))
                        _homeRightGroupsParameter.Add(param);
                }
                // Each read of the right home list also clears the group list and notifies it. The
                // group panel is then rebuilt from the current selection whenever the home screen
                // re-reads this list.
                ParameterGroupsParameter = null;
                return _homeRightGroupsParameter;
            }
            set
            {
                _homeRightGroupsParameter = value;
                OnPropertyChanged("HomeRightGroupsParameter");
            }
        }

        /// <summary>
        /// Subgroups of the selection: entries whose BaseGroupId equals the selected GroupId and
        /// that are virtual groups or one of the listed group types. Example: under a selected
        /// group with GroupId 7, a ParameterGroupWithAction with BaseGroupId 7 is listed, but a
        /// ParameterFloat with BaseGroupId 7 is not. Invisible entries are skipped, and without a
        /// selection the list stays empty.
        /// </summary>
        public BindingList<ParameterBase> ParameterGroupsParameter
        {
			get
			{
				if (_parameterGroupsParameter == null)
				{
					_parameterGroupsParameter = new BindingList<ParameterBase>();
					if (SelectedParameter != null)
					{
						foreach (ParameterBase param in KLboxModel.CompleteParameterList.Where(x => x.BaseGroupId == SelectedParameter.GroupId &&
                                (x.IsVirtualGroup || x.GetType() == typeof(ParameterGroup) || x.GetType() == typeof(ParameterVirtualGroup)  || x.GetType() == typeof(ParameterGroupWithEnterMsgIfDisabled) || x.GetType() == typeof(ParameterGroupWithMsgAndAction) || x.GetType() == typeof(ParameterGroupWithAction) || x.GetType() == typeof(ParameterGroupWithActionAndMsgOnFail))))
                        {
                            if (param.IsElementVisible)
							    _parameterGroupsParameter.Add(param);
                        }
					}
				}
				return _parameterGroupsParameter;
			}
			set
			{
                _parameterGroupsParameter = value;
				OnPropertyChanged("ParameterGroupsParameter");
			}
        }


        public ObservableStack<ViewTypeViewModelBase> ViewStack
		{
            get
			{
                return _viewStack;
			}
            set
            {
                _viewStack = value;
                OnPropertyChanged("ViewStack");
            }
        }
        /// <summary>
        /// The screen on top of the stack. PopMenueStack always leaves at least the home entry, so
        /// Peek has something to return on that path.
        /// </summary>
        public ViewModelBase SelectedView
        {
            get
			{
                return ViewStack.Peek();
			}
        }
        /// <summary>
        /// The copy that the value steps and OK operate on. CmdEditParameter dispatches on its
        /// type, and it is what gets written in the generic OK path. It is a plain auto-property,
        /// so changes are announced with explicit OnPropertyChanged calls.
        /// </summary>
        public ParameterBase EditParameter { get; set; }

        RelayCommand editParameterCommand;
        public ICommand EditParameterCommand
        {
            get
            {
                if (editParameterCommand == null)
                {
                    // The command is created once and reused. CanCmdEditParameter only gates the
                    // increment and decrement steps.
                    editParameterCommand = new RelayCommand(param => this.CmdEditParameter(param), param => this.CanCmdEditParameter(param));
                }
                return editParameterCommand;
            }
        }
        /// <summary>
        /// Handles the OK and value-step buttons. OK arrives as 'Inherit'. For an editable
        /// EditParameter, OK writes to the device, usually calls StoreData and pops one screen.
        /// Types with several steps (schedules, commissioning completion, confirmations, operating
        /// mode) advance their own state or push the next screen instead. When EditParameter is not
        /// editable, the selection is a group and OK continues that group's enter or leave flow.
        /// </summary>
        private void CmdEditParameter(Object parameter)
        {
            // The command parameter must be non-null, because ToString is called on it
            // unconditionally.
            string commandString = parameter.ToString();

            // Lets a view ask for OK visibility to be re-evaluated after its own state changed,
            // for example after IsLocalOkButtonVisible switched.
            if (commandString.Equals("HasOkButtonVisibilityChanged"))
            {
                OnPropertyChanged("IsOkButtonVisible");
            }

            // The step changes only the copy; the device is written when OK is pressed. The
            // notification makes the editor show the new value of the copy.
            if (commandString.Equals("IncrementTempValue"))
            {
                EditableParameterBase editableParameter = EditParameter as EditableParameterBase;
                if (editableParameter != null)
                {
                    editableParameter.ValueIncrement();
                    OnPropertyChanged("EditParameter");
                }
            }
            if (commandString.Equals("DecrementTempValue"))
            {
                EditableParameterBase editableParameter = EditParameter as EditableParameterBase;
                if (editableParameter != null)
                {
                    editableParameter.ValueDecrement();
                    OnPropertyChanged("EditParameter");
                }
            }
			
            // Everything below runs only for 'Inherit'. Each type branch ends the call with
            // return, or it sits in an else-if chain so that only one write path runs.
            if (commandString.Equals("Inherit"))
			{
                EditableParameterBase param = EditParameter as EditableParameterBase;
                if (param != null)
                {
                    // Operating mode. The chosen key is put into the copy first.
                    // CheckEcoBeforeChange then decides whether the change needs a confirmation
                    // through a message screen or can be written straight away.
                    if (param.GetType() == typeof(ParameterVirtualMultiStateBetriebsart))
                    {
						param.RawValue = this.SelectedValueString.Key;
						// With a check required, the first OK pushes a message screen: an advisory
						// when IstSommer is true, a refusal otherwise. The second OK, issued while
						// that message is first on the stack, writes the value when IstSommer is
						// true and otherwise only closes the message.
						if (((ParameterVirtualMultiStateBetriebsart)param).CheckEcoBeforeChange())
						{
							if (ViewStack.First().GetType() == typeof(MessageViewTypeViewModel))
							{
								if (((ParameterVirtualMultiStateBetriebsart)param).IstSommer)
								{
									//wenn Sommer -> speichern	EditParameter
									KLboxModel.WriteParameterToDevice(param);

									// Two pops: the first removes the message screen, the second
									// removes the mode editor below it. This returns to the list
									// the mode was chosen from.
									StoreData();

									PopMenueStack();
									PopMenueStack();

									// The selection is the group of the list again. The four
									// notifications then refresh the buttons for the list
									// screen.
									OnPropertyChanged("SelectedParameter");
									OnPropertyChanged("IsOkButtonVisible");
									OnPropertyChanged("IsBackButtonVisible");
									OnPropertyChanged("IsHomeButtonVisible");

									return;
								}
								else
								{									
									// When IstSommer is false the message only informs. Closing it
									// returns to the mode editor without writing anything.
									PopMenueStack();
									return;
								}
							}
							else
							{
								// The message text is chosen from the selected key. A key other
								// than the two tested leaves ActualMessage unchanged from its
								// previous value.
								if (((ParameterVirtualMultiStateBetriebsart)param).IstSommer)
								{
									//wenn Sommer -> Message
									if (param.RawValue == "5")
										((ParameterVirtualMultiStateBetriebsart)SelectedParameter).ActualMessage = "ECO-Abluft-Betrieb in Verbindung mit raumluftabhängiger Feuerstätte nicht zulässig. Für den Luftausgleich Fenster öffnen.";
									if (param.RawValue == "4")
										((ParameterVirtualMultiStateBetriebsart)SelectedParameter).ActualMessage = "Für den Luftausgleich Fenster öffnen.";

									// The message screen displays SelectedParameter, whose
									// ActualMessage was just set. It stays on top until the next
									// OK reaches the message branch above.
									MessageViewTypeViewModel messageViewModel = new MessageViewTypeViewModel();
									messageViewModel.Parameter = SelectedParameter;
									this.ViewStack.Push(messageViewModel);
									OnPropertyChanged("IsOkButtonVisible");
									OnPropertyChanged("IsHomeButtonVisible");
									return;
								}
								else
								{
									((ParameterVirtualMultiStateBetriebsart)SelectedParameter).ActualMessage = "Betriebsart im Winterbetrieb nicht möglich";
									MessageViewTypeViewModel messageViewModel = new MessageViewTypeViewModel();
									messageViewModel.Parameter = SelectedParameter;
									this.ViewStack.Push(messageViewModel);
									OnPropertyChanged("IsOkButtonVisible");
									OnPropertyChanged("IsHomeButtonVisible");
									return;
								}
							}
						}
						else
                        {
							//speichern		
							KLboxModel.WriteParameterToDevice(param);
							// The value is written and stored before the pop, while the editor is
							// still open. The pop then returns to the list, whose group is the
							// selection again.
							StoreData();
							PopMenueStack();


							OnPropertyChanged("SelectedParameter");
							OnPropertyChanged("IsOkButtonVisible");
							OnPropertyChanged("IsBackButtonVisible");
							OnPropertyChanged("IsHomeButtonVisible");

							return;
                        }

                    }
                    // For EnOcean devices, OK is handled here only in the name editor. The command
                    // is set on SelectedParameter, not on the copy, because the name editor edits
                    // the selected entry. On any other screen the call falls through to the final
                    // generic else below.
                    if (param.GetType() == typeof(ParameterEnOceanDeviceEdit))
                    {                       
						if (ViewStack.First().GetType() == typeof(ParameterEnOceanNameEditViewTypeViewModel))
						{
							((ParameterEnOceanDeviceEdit)this.SelectedParameter).ParameterCommand = "SubmitSensorName";
							KLboxModel.WriteParameterToDevice((ParameterEnOceanDeviceEdit)this.SelectedParameter);
							PopMenueStack();
							this.StoreData();
							OnPropertyChanged("IsOkButtonVisible");
							return;
						}
                    }
					// The command string set before each write tells the model which action to
					// run: the start address in its editor, the sensor name in the name editor,
					// and otherwise saving the device data. Only saving the device data also calls
					// StoreData.
					if (param.GetType() == typeof(ParameterKlBoxAutoSuche))
					{
						if (ViewStack.First().GetType() == typeof(ParameterKlBoxStartAddrEditViewTypeViewModel))
						{
                            ((ParameterKlBoxAutoSuche)this.SelectedParameter).ParameterCommand = "SubmitStartAddr";
                            KLboxModel.WriteParameterToDevice((ParameterKlBoxAutoSuche)this.SelectedParameter);
							PopMenueStack();
							OnPropertyChanged("IsOkButtonVisible");
						}
						else
						{
							if (ViewStack.First().GetType() == typeof(ParameterEnOceanNameEditViewTypeViewModel))
							{
								((ParameterKlBoxAutoSuche)this.SelectedParameter).ParameterCommand = "SubmitSensorName";
                                KLboxModel.WriteParameterToDevice((ParameterKlBoxAutoSuche)this.SelectedParameter);
								PopMenueStack();
								OnPropertyChanged("IsOkButtonVisible");
							}
							else
							{
								((ParameterKlBoxAutoSuche)this.SelectedParameter).ParameterCommand = "SaveDeviceData";
								KLboxModel.WriteParameterToDevice((ParameterKlBoxAutoSuche)this.SelectedParameter);
								StoreData();
								PopMenueStack();
								OnPropertyChanged("IsOkButtonVisible");
							}
						}
					}
                    else if (param.GetType() == typeof(ParameterScheduleEdit))
                    {
                        // Schedule editing is a chain of screens driven by ViewState: day
                        // selection, then value editing, then plot, then write. A single-value
                        // editor can be opened from value editing and returns to it.
                        if (((ParameterScheduleEdit)param).ViewState == ZpViewState_e.ZP_VIEW_STATE_DAY_SELECTION)
                        {
                            // DeepClone keeps the day and the day selection apart from the
                            // parameter. Edits to SelectedZp can therefore be abandoned with Back
                            // without changing the parameter.
                            this.SelectedZp.Tag = ((ParameterScheduleEdit)param).ZeitprogrammAktuellerTag.DeepClone();
                            this.SelectedZp.AuswahlTage = ((ParameterScheduleEdit)param).AuswahlTageBoolean.DeepClone();
                            this.SelectedZp.FillVentStepSelectionWithoutZone();
                            ((ParameterScheduleEdit)param).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES;
							// The state is advanced on EditParameter, the copy this dispatch
							// reads, while the pushed screen receives SelectedParameter. The
							// SelectedParameter setter skips re-copying a schedule outside day
							// selection, so this state survives.
							ViewStack.Push(new ParameterZpEditViewTypeViewModel() { Parameter = SelectedParameter });
                        }
                        else if (((ParameterScheduleEdit)param).ViewState == ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES)
                        {
                            ((ParameterScheduleEdit)param).ViewState = ZpViewState_e.ZP_VIEW_STATE_SHOW_PLOT;
                            ((ParameterScheduleEdit)SelectedParameter).CreateGraphDataFromSchedule(this.SelectedZp.Tag);
                            // The plot is built from the edited day in SelectedZp, so the result
                            // is visible before it is written.
                            ViewStack.Push(new ParameterZpShowViewTypeViewModel() { Parameter = SelectedParameter });
                        }
                        else if (((ParameterScheduleEdit)param).ViewState == ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE)
                        {
                            // Eight time elements share one setter and four ventilation-step
                            // elements share another. ChangeView recorded the element in
                            // SelectedElementType before it opened the editor. An element type not
                            // listed changes nothing, but the editor still pops.
                            switch (SelectedZp.SelectedElementType)
                            {
                                case ZpSelectedElementType.StartZeitSeg1:
                                case ZpSelectedElementType.StartZeitSeg2:
                                case ZpSelectedElementType.StartZeitSeg3:
                                case ZpSelectedElementType.StartZeitSeg4:
                                case ZpSelectedElementType.EndZeitSeg1:
                                case ZpSelectedElementType.EndZeitSeg2:
                                case ZpSelectedElementType.EndZeitSeg3:
                                case ZpSelectedElementType.EndZeitSeg4:
                                    SelectedZp.SetzeZeitImZeitprogramm();
                                    break;

                                case ZpSelectedElementType.LuftstufeSeg1:
                                case ZpSelectedElementType.LuftstufeSeg2:
                                case ZpSelectedElementType.LuftstufeSeg3:
                                case ZpSelectedElementType.LuftstufeSeg4:
                                    SelectedZp.SetzeLuftstufeImZeitprogramm();
                                    break;
                                default:
                                    break;
                            }

                            PopMenueStack();
                            ((ParameterScheduleEdit)param).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES;
                        }else if (((ParameterScheduleEdit)param).ViewState == ZpViewState_e.ZP_VIEW_STATE_SHOW_PLOT)
                        {
                            ((ParameterScheduleEdit)param).StoreZp = this.SelectedZp;
							// SelectedZp is handed to the copy as StoreZp before the write. This
							// branch does not call StoreData.
							KLboxModel.WriteParameterToDevice(param);
                            // go back to root-groups which is one before ViewStack.Count
                            SelectedParameter = null;
                            // Pops until the screen on top no longer belongs to the schedule
                            // editor. Example: with Home, group, day selection, values and plot on
                            // the stack, three pops leave the group on top and selected. The
                            // assignment in the loop makes the parent the selection and gives it a
                            // fresh copy.
                            do
                            {
                                PopMenueStack();
                                SelectedParameter = ViewStack.Peek().Parameter;
                            } while (SelectedParameter.GetType() == typeof(ParameterScheduleEdit));
                        }
                    }
                    else if (param.GetType() == typeof(ParameterScheduleShow))
                    {
                        // Read-only schedule view. OK in day selection clones the chosen day and
                        // goes straight to the plot. OK on the plot unwinds all of its screens
                        // without writing anything.
                        if (((ParameterScheduleEdit)param).ViewState == ZpViewState_e.ZP_VIEW_STATE_DAY_SELECTION)
                        {
                            this.SelectedZp.Tag = ((ParameterScheduleEdit)param).ZeitprogrammAktuellerTag.DeepClone();
                            this.SelectedZp.AuswahlTage = ((ParameterScheduleEdit)param).AuswahlTageBoolean.DeepClone();
                            this.SelectedZp.FillVentStepSelectionWithoutZone();
                            ((ParameterScheduleEdit)param).ViewState = ZpViewState_e.ZP_VIEW_STATE_SHOW_PLOT;
                            ((ParameterScheduleEdit)SelectedParameter).CreateGraphDataFromSchedule(this.SelectedZp.Tag);
                            ViewStack.Push(new ParameterZpShowViewTypeViewModel() { Parameter = SelectedParameter });
                        }
                        else
                        {
                            // go back to root-groups which is one before ViewStack.Count
                            SelectedParameter = null;
                            // Same unwinding as in schedule editing, but for ParameterScheduleShow
                            // screens.
                            do
                            {
                                PopMenueStack();
                                SelectedParameter = ViewStack.Peek().Parameter;
                            } while (SelectedParameter.GetType() == typeof(ParameterScheduleShow));
                        }
                    }
                    else if (param.GetType() == typeof(ParameterString))
                    {
                        // The string editor binds SelectedParameter, whose SelectedValue
                        // ChangeView seeded. So the selected entry is written here, not the copy.
                        KLboxModel.WriteParameterToDevice((ParameterString)this.SelectedParameter);
                        PopMenueStack();
						StoreData();
						OnPropertyChanged("IsOkButtonVisible");
					}
					else if (param.GetType() == typeof(ParameterScheduleCopy))
					{
						// Copying takes two OKs. The first fixes the source day in SelectedZp and
						// moves to target-day selection. The second collects the target days,
						// hands SelectedZp over, writes it and unwinds all copy screens.
						if (((ParameterScheduleCopy)param).ViewState == ZpViewState_e.ZP_VIEW_STATE_SOURCE_DAY_SELECTION)
						{
							this.SelectedZp.Tag = ((ParameterScheduleCopy)param).ZeitprogrammAktuellerTag.DeepClone();
							this.SelectedZp.AuswahlTage = ((ParameterScheduleCopy)param).AuswahlTageBoolean.DeepClone();
							((ParameterScheduleCopy)param).ViewState = ZpViewState_e.ZP_VIEW_STATE_TARGET_DAY_SELECTION;
							ViewStack.Push(new ParameterZpCopyDaySelectionViewTypeViewModel() { Parameter = SelectedParameter });
						}
						else
						{
                            // The target days are deep-cloned like the source data, so later
                            // changes to the parameter's selection do not affect what was handed
                            // over.
                            this.SelectedZp.AuswahlTargetTage = ((ParameterScheduleCopy)param).AuswahlZielTageBoolean.DeepClone();
                            ((ParameterScheduleCopy)param).StoreZp = this.SelectedZp;
							KLboxModel.WriteParameterToDevice(param);
							// go back to root-groups which is one before ViewStack.Count
							SelectedParameter = null;
							do
							{
								PopMenueStack();
								SelectedParameter = ViewStack.Peek().Parameter;
							} while (SelectedParameter.GetType() == typeof(ParameterScheduleCopy));
						}
                    }
					else if (param.GetType() == typeof(ParameterMultiStateWithEnterMsg) && this.ViewStack.First().GetType() == typeof(MessageViewTypeViewModel))
					{
						// OK on the enter message replaces it with the value editor and seeds
						// SelectedValueString with the current state; nothing is written yet. A
						// raw Pop is used instead of PopMenueStack so the selection stays on this
						// entry.
						this.ViewStack.Pop();

						this.SelectedValueString = ((ParameterMultiStateWithEnterMsg)this.SelectedParameter).ActualState();

						ParameterMultiStateEditViewTypeViewModel parameterMultiStateEditViewModel = new ParameterMultiStateEditViewTypeViewModel();
						parameterMultiStateEditViewModel.Parameter = this.SelectedParameter;
						this.ViewStack.Push(parameterMultiStateEditViewModel);
						OnPropertyChanged("IsBackButtonVisible");
					}
                    else if (param.GetType() == typeof(ParameterInbetriebnahmeAbschluss))
                    {
                        // Each OK moves the completion wizard one ViewState forward, and Back in
                        // ChangeView moves it back again. Example: from Auswahl, OK goes to the
                        // next state and the screen stays. In the final state OK creates the
                        // installation document and closes the wizard.
                        if (((ParameterInbetriebnahmeAbschluss)param).ViewState < InbetriebnahmeViewState.InbetriebnahmeViewState_Ende)
                        {
                            ((ParameterInbetriebnahmeAbschluss)param).ViewState += 1;


                        }
                        else
                        {
							//wenn Ende
							KLboxModel.CreateInstallationDokument(param);

                            PopMenueStack();
                            OnPropertyChanged("IsOkButtonVisible");
                        }
                    }
					else if (param.GetType() == typeof(ParameterVirtualMultiStateWithConfirmation))
					{
						// Confirmation in two stages. On the editor, key '0' pops and writes
						// nothing, while any other key opens a message screen. OK on that message
						// removes it, then writes the key, stores and pops the editor.
						if (this.ViewStack.First().GetType() != typeof(MessageViewTypeViewModel))
						{
							if (this.SelectedValueString.Key == "0")
							{
								//Wenn "Nein" gewählt wurde -> pop letzten Screen und return
								PopMenueStack();
								OnPropertyChanged("IsOkButtonVisible");
								OnPropertyChanged("IsHomeButtonVisible");

								return;
							}
							else
							{
								//Wenn "Ja" gewählt wurde -> Message Screen anzeigen
								MessageViewTypeViewModel messageViewModel = new MessageViewTypeViewModel();
								messageViewModel.Parameter = SelectedParameter;
								this.ViewStack.Push(messageViewModel);
								OnPropertyChanged("IsOkButtonVisible");
								OnPropertyChanged("IsHomeButtonVisible");
							}
						}
						else
						{
							//-> schreibe auf Gerät 
							ViewStack.Pop();


							// The chosen key is applied to the copy only at this last step.
							// Leaving earlier therefore never changes the copy's RawValue.
							param.RawValue = this.SelectedValueString.Key;
							OnPropertyChanged("IsBackButtonVisible");
							KLboxModel.WriteParameterToDevice(param);
							StoreData();
							PopMenueStack();
							OnPropertyChanged("IsOkButtonVisible");
						}
					}
                    else
                    {
                        // Generic OK. State-like types take the chosen key from
                        // SelectedValueString. Other editable types already hold the edited value
                        // in the copy, which is written, stored and then followed by a single pop.
                        if (param.GetType() == typeof(ParameterMultiState))
                            param.RawValue = this.SelectedValueString.Key;

						if (param.GetType() == typeof(ParameterMultiStateWithEnterMsg))
							param.RawValue = this.SelectedValueString.Key;

						if (param.GetType() == typeof(ParameterVirtualMultiState))
                            param.RawValue = this.SelectedValueString.Key;
                        

                        if (param.GetType() == typeof(ParameterDataset))
                            param.RawValue = this.SelectedValueString.Key;

                        // After a code entry is written and stored, the stack is unwound to Home
                        // and both cached lists are dropped. The menus are then rebuilt from the
                        // model when they are next read.
                        if (param.GetType() == typeof(ParameterCodeInput))
                        {              
                            KLboxModel.WriteParameterToDevice(param);
                            StoreData();
							while (this.ViewStack.Count > 1)
							{
								PopMenueStack();
							}

							_childrenOfSelectedParameter = null;
							_parameterGroupsParameter = null;
							OnPropertyChanged("IsBackButtonVisible");
							OnPropertyChanged("IsHomeButtonVisible");

                            return;
                        }

						if (param.GetType() == typeof(ParameterFloat))
						{
							//Inbetriebnahme abschliessen
							if (param.ParaId == 840)
							{
								// When the edited ParameterFloat has ParaId 840, a separate write
								// of value '1' to ParaId 839, SubId 0, is sent first. The edited
								// value itself follows through the common write below.
								ParameterFloat tempParameter = new ParameterFloat();
								tempParameter.ParaId = 839;
								tempParameter.SubId = 0;
								tempParameter.RawValue = "1";

								KLboxModel.WriteParameterToDevice(tempParameter);
							}
						}
                        //Write parameter to device
                        KLboxModel.WriteParameterToDevice(param);

						// Stored before the pop, so persistence begins while the editor is still
						// on the stack.
						StoreData();
                        PopMenueStack();
                        OnPropertyChanged("IsOkButtonVisible");
                    }

                }
                else
                {
                    //Send sepecial group command
                    if (SelectedParameter.GetType() == typeof(ParameterGroupWithEnterMsgIfDisabled))
                    {
						// ChangeView shows a message for a disabled group of this kind. OK on that
						// message replaces it with the group's own screen.
						ViewStack.Pop();
						this.ViewStack.Push(new ParameterGroupWithEnterMsgIfDisabledViewTypeViewModel() { Parameter = SelectedParameter });
                        OnPropertyChanged("IsOkButtonVisible");
                    }
                    else if (SelectedParameter.GetType() == typeof(ParameterGroupWithAction) || SelectedParameter.GetType() == typeof(ParameterVirtualGroupWithAction))
                    {
                        // OK for an action group follows the ViewState of ParameterToExitFirst.
                        // GroupEntered does nothing. OnEnter swaps the entry screen for the group
                        // screen and runs the enter actions. OnLeaveBack and OnLeaveHome run the
                        // leave actions and then go back one level or home. Without a pending
                        // group, OK does nothing here.
                        if (ParameterToExitFirst != null)
                        {
                            if (ParameterToExitFirst.GetType() == typeof(ParameterGroupWithAction))
							{
								switch (((ParameterGroupWithAction)ParameterToExitFirst).ViewState)
								{
									// OK while the group is already open has no effect.
									case ParameterGroupWithAction.ViewState_e.ViewState_GroupEntered:
                                        break;

									case ParameterGroupWithAction.ViewState_e.ViewState_OnEnter:
										ViewStack.Pop();
										((ParameterGroupWithAction)ParameterToExitFirst).ViewState = ParameterGroupWithAction.ViewState_e.ViewState_GroupEntered;
										this.ViewStack.Push(new ParameterGroupWithActionViewTypeViewModel() { Parameter = SelectedParameter });
										OnPropertyChanged("IsOkButtonVisible");
										ParameterGroupWithAction group = SelectedParameter as ParameterGroupWithAction;
										if (group != null)
										{
											// Enter actions run in list order on the UI thread.
											// ParaAccessWrite writes one value to a parameter id
											// and sub id, and ConnectDevice probes one bus address
											// on the serial port.
											foreach (ParameterAction action in group.ActionOnEnter)
											{
												switch (action.Command)
												{
													// Both ids must parse as ushort, or the write is
													// skipped. For example, ParaId '70000' exceeds
													// 65535, so TryParse fails, ackFlag becomes false
													// and nothing is written. The write itself runs on a
													// pool task.
													case "ParaAccessWrite":
														ParameterFloat tempParameter = new ParameterFloat();
														ushort tempUShort;
														bool ackFlag = true;
														ackFlag &= ushort.TryParse(action.ParaId, out tempUShort);
														tempParameter.ParaId = tempUShort;

														ackFlag &= ushort.TryParse(action.SubId, out tempUShort);
														tempParameter.SubId = tempUShort;
														tempParameter.RawValue = action.Value;

														if (ackFlag)
														{
															Task.Factory.StartNew((vm) =>
															{
																KLboxModel.WriteParameterToDevice(tempParameter);
															}, this);
														}

															// The one-second sleep blocks the calling thread
															// after every ParaAccessWrite, even one skipped by
															// ackFlag. This spaces successive action writes at
															// least a second apart.
															System.Threading.Thread.Sleep(1000);
														break;
													// The action's address serves as both the first and
													// the last address of the search, so exactly one
													// address is probed. An unparsable address leaves
													// connectAddress at 0. Nothing is tried unless
													// Connect stored a serial port string.
													case "ConnectDevice":
														TALTEDEXParaInterface hespInterface = new TALTEDEXParaInterface();
														byte connectAddress;
														byte.TryParse(action.ConnectAddr, out connectAddress);
														if (KLboxModel.SerialInterfacePortString != string.Empty)
														{
															// With a positive search result and at least one
															// device listed, the model is initialized on the
															// first device found. Otherwise a
															// ParameterGroupWithActionAndMsgOnFail selection
															// receives a failure text and a message screen.
															if (hespInterface.HeSpV2LookForDevices(KLboxModel.SerialInterfacePortString, connectAddress, connectAddress, true, true) > 0)
															{
																if (hespInterface.Devices.Count > 0)
																	KLboxModel.InitializeHespDevice(hespInterface, hespInterface.Devices[0]);
																else
																{
																	if (this.SelectedParameter.GetType() == typeof(ParameterGroupWithActionAndMsgOnFail))
																	{
																		((ParameterGroupWithActionAndMsgOnFail)this.SelectedParameter).MsgOnFail = "Verbindung konnte nicht hergestellt werden, bitte versuchen Sie es erneut.";
																		this.ViewStack.Push(new MessageViewTypeViewModel() { Parameter = this.SelectedParameter });
																	}
																}
															}
															else
															{
																if (this.SelectedParameter.GetType() == typeof(ParameterGroupWithActionAndMsgOnFail))
																{
																	((ParameterGroupWithActionAndMsgOnFail)this.SelectedParameter).MsgOnFail = "Verbindung konnte nicht hergestellt werden, bitte versuchen Sie es erneut.";
																	this.ViewStack.Push(new MessageViewTypeViewModel() { Parameter = this.SelectedParameter });
																}
															}
														}
														break;
													default:
														break;
												}
											}
                                            
										}
                                        break;
									// Leaving the group: the message screen is popped, the leave
									// actions of ParameterToExitFirst run, and the requested exit
									// then decides the remaining navigation.
									case ParameterGroupWithAction.ViewState_e.ViewState_OnLeaveBack:
									case ParameterGroupWithAction.ViewState_e.ViewState_OnLeaveHome:
                                        ViewStack.Pop();

                                        ParameterGroupWithAction leaveGroup = ParameterToExitFirst as ParameterGroupWithAction;
										if (leaveGroup != null)
										{
											foreach (ParameterAction action in leaveGroup.ActionOnLeave)
											{
												switch (action.Command)
												{
													case "ParaAccessWrite":
														ParameterFloat tempParameter = new ParameterFloat();
														ushort tempUShort;
														bool ackFlag = true;
														ackFlag &= ushort.TryParse(action.ParaId, out tempUShort);
														tempParameter.ParaId = tempUShort;

														ackFlag &= ushort.TryParse(action.SubId, out tempUShort);
														tempParameter.SubId = tempUShort;
														tempParameter.RawValue = action.Value;

														if (ackFlag)
														{
															Task.Factory.StartNew((vm) =>
															{
																KLboxModel.WriteParameterToDevice(tempParameter);
															}, this);
														}
														System.Threading.Thread.Sleep(1000);
														break;
													// DisconnectDevice shuts the serial interface down
													// and deinitializes the model. Any exception is
													// swallowed, so the navigation below still runs.
													case "DisconnectDevice":
														try
														{
															KLboxModel.SerialParaInterface.ShutDown();
															KLboxModel.DeInitializeHespDevice();
														}
														catch
														{
														}
														break;
													default:
														break;
												}
											}

                                        }

										// Back: a second pop removes the group screen, and the
										// parent becomes the selection with a fresh copy. At Home
										// level the field is cleared directly, because the setter
										// ignores null.
										if (((ParameterGroupWithAction)ParameterToExitFirst).ViewState == ParameterGroupWithAction.ViewState_e.ViewState_OnLeaveBack)
										{
											ViewStack.Pop();
											SelectedParameter = ViewStack.Peek().Parameter;
											this.ChildrenOfSelectedParameter = null;
											if (ViewStack.Count == 1)
											{
												_selectedParameter = null;
												OnPropertyChanged("SelectedParameter");

											}
										}
										// Home: everything above the home screen is unwound and
										// both cached lists are dropped, so the home panels are
										// rebuilt.
										if (((ParameterGroupWithAction)ParameterToExitFirst).ViewState == ParameterGroupWithAction.ViewState_e.ViewState_OnLeaveHome)
                                        {
                                            while (ViewStack.Count > 1)
                                            {
                                                PopMenueStack();
                                            }
                                            this.ChildrenOfSelectedParameter = null;
                                            this.ParameterGroupsParameter = null;
                                        }

                                        OnPropertyChanged("IsOkButtonVisible");
										OnPropertyChanged("IsBackButtonVisible");
										OnPropertyChanged("IsHomeButtonVisible");
										// Reset last, so that a later Back or Home is handled as
										// ordinary navigation.
										ParameterToExitFirst = null;
										return;
								}
                            }
                            // The same state machine as above for virtual action groups, with
                            // their own ViewState enum. They also use the
                            // ParameterGroupWithActionViewTypeViewModel screen.
                            if (ParameterToExitFirst.GetType() == typeof(ParameterVirtualGroupWithAction))
							{
								switch (((ParameterVirtualGroupWithAction)ParameterToExitFirst).ViewState)
								{
									case ParameterVirtualGroupWithAction.ViewState_e.ViewState_GroupEntered:
                                        break;

									case ParameterVirtualGroupWithAction.ViewState_e.ViewState_OnEnter:
										ViewStack.Pop();
										((ParameterVirtualGroupWithAction)ParameterToExitFirst).ViewState = ParameterVirtualGroupWithAction.ViewState_e.ViewState_GroupEntered;
										this.ViewStack.Push(new ParameterGroupWithActionViewTypeViewModel() { Parameter = SelectedParameter });
										OnPropertyChanged("IsOkButtonVisible");
										ParameterVirtualGroupWithAction group = SelectedParameter as ParameterVirtualGroupWithAction;
										if (group != null)
										{
											foreach (ParameterAction action in group.ActionOnEnter)
											{
												switch (action.Command)
												{
													case "ParaAccessWrite":
														ParameterFloat tempParameter = new ParameterFloat();
														ushort tempUShort;
														bool ackFlag = true;
														ackFlag &= ushort.TryParse(action.ParaId, out tempUShort);
														tempParameter.ParaId = tempUShort;

														ackFlag &= ushort.TryParse(action.SubId, out tempUShort);
														tempParameter.SubId = tempUShort;
														tempParameter.RawValue = action.Value;

														if (ackFlag)
														{
															Task.Factory.StartNew((vm) =>
															{
																KLboxModel.WriteParameterToDevice(tempParameter);
															}, this);
														}
														// As for normal groups, the sleep spaces successive
														// writes, whether or not this write was sent.
														System.Threading.Thread.Sleep(1000);

														break;
													case "ConnectDevice":
														TALTEDEXParaInterface hespInterface = new TALTEDEXParaInterface();
														byte connectAddress;
														byte.TryParse(action.ConnectAddr, out connectAddress);
														if (KLboxModel.SerialInterfacePortString != string.Empty)
														{
															if (hespInterface.HeSpV2LookForDevices(KLboxModel.SerialInterfacePortString, connectAddress, connectAddress, true, true) > 0)
															{
																if (hespInterface.Devices.Count > 0)
																	KLboxModel.InitializeHespDevice(hespInterface, hespInterface.Devices[0]);
																else
																{
																	if (this.SelectedParameter.GetType() == typeof(ParameterGroupWithActionAndMsgOnFail))
																	{
																		((ParameterGroupWithActionAndMsgOnFail)this.SelectedParameter).MsgOnFail = "Verbindung konnte nicht hergestellt werden, bitte versuchen Sie es erneut.";
																		this.ViewStack.Push(new MessageViewTypeViewModel() { Parameter = this.SelectedParameter });
																	}
																}
															}
															else
															{
																if (this.SelectedParameter.GetType() == typeof(ParameterGroupWithActionAndMsgOnFail))
																{
																	((ParameterGroupWithActionAndMsgOnFail)this.SelectedParameter).MsgOnFail = "Verbindung konnte nicht hergestellt werden, bitte versuchen Sie es erneut.";
																	this.ViewStack.Push(new MessageViewTypeViewModel() { Parameter = this.SelectedParameter });
																}
															}
														}
														break;
													default:
														break;
												}
											}

                                        }
                                        break;

									// The leave path for virtual groups works like the normal one,
									// but it does not re-announce IsOkButtonVisible at the end.
									case ParameterVirtualGroupWithAction.ViewState_e.ViewState_OnLeaveBack:
									case ParameterVirtualGroupWithAction.ViewState_e.ViewState_OnLeaveHome:
                                        ViewStack.Pop();

                                        ParameterVirtualGroupWithAction leaveVirtualGroup = ParameterToExitFirst as ParameterVirtualGroupWithAction;
										if (leaveVirtualGroup != null)
										{
											foreach (ParameterAction action in leaveVirtualGroup.ActionOnLeave)
											{
												switch (action.Command)
												{
													case "ParaAccessWrite":
														ParameterFloat tempParameter = new ParameterFloat();
														ushort tempUShort;
														bool ackFlag = true;
														ackFlag &= ushort.TryParse(action.ParaId, out tempUShort);
														tempParameter.ParaId = tempUShort;

														ackFlag &= ushort.TryParse(action.SubId, out tempUShort);
														tempParameter.SubId = tempUShort;
														tempParameter.RawValue = action.Value;

														if (ackFlag)
														{
															Task.Factory.StartNew((vm) =>
															{
																KLboxModel.WriteParameterToDevice(tempParameter);
															}, this);
														}
														System.Threading.Thread.Sleep(1000);
														break;
													case "DisconnectDevice":
														try
														{
															KLboxModel.SerialParaInterface.ShutDown();
															KLboxModel.DeInitializeHespDevice();
														}
														catch
														{
														}
														break;
													default:
														break;
												}
											}
                                        }

										// Back pops the group screen as well and selects the
										// parent, whose screen is now on top.
										if (((ParameterVirtualGroupWithAction)ParameterToExitFirst).ViewState == ParameterVirtualGroupWithAction.ViewState_e.ViewState_OnLeaveBack)
										{
											ViewStack.Pop();
											SelectedParameter = ViewStack.Peek().Parameter;

											this.ChildrenOfSelectedParameter = null;
											if (ViewStack.Count == 1)
											{
												_selectedParameter = null;
												OnPropertyChanged("SelectedParameter");

											}
										}
										if (((ParameterVirtualGroupWithAction)ParameterToExitFirst).ViewState == ParameterVirtualGroupWithAction.ViewState_e.ViewState_OnLeaveHome)
										{
											while (ViewStack.Count > 1)
											{
												PopMenueStack();
											}
											this.ChildrenOfSelectedParameter = null;
											this.ParameterGroupsParameter = null;
										}

										OnPropertyChanged("IsBackButtonVisible");
										OnPropertyChanged("IsHomeButtonVisible");
										ParameterToExitFirst = null;
										return;
								}
                            }
                        }
                    }
                    else if (SelectedParameter.GetType() == typeof(ParameterGroupWithActionAndMsgOnFail))
                    {
                        // OK on a failure group runs the leave actions of ParameterToExitFirst,
                        // but only if that is also a failure group. It then pops two screens,
                        // usually the failure message and the group screen.
                        ParameterGroupWithActionAndMsgOnFail leaveGroup = ParameterToExitFirst as ParameterGroupWithActionAndMsgOnFail;
                        if (leaveGroup != null)
                        {
                            foreach (ParameterAction action in leaveGroup.ActionOnLeave)
                            {
                                switch (action.Command)
                                {
									case "ParaAccessWrite":
										ParameterFloat tempParameter = new ParameterFloat();
										ushort tempUShort;
										bool ackFlag = true;
										ackFlag &= ushort.TryParse(action.ParaId, out tempUShort);
										tempParameter.ParaId = tempUShort;

										ackFlag &= ushort.TryParse(action.SubId, out tempUShort);
										tempParameter.SubId = tempUShort;
										tempParameter.RawValue = action.Value;

										if (ackFlag)
										{
											Task.Factory.StartNew((vm) =>
											{
												KLboxModel.WriteParameterToDevice(tempParameter);
											}, this);
										}
										System.Threading.Thread.Sleep(1000);
										break;
									case "DisconnectDevice":
										try
										{
											KLboxModel.SerialParaInterface.ShutDown();
											KLboxModel.DeInitializeHespDevice();
										}
										catch
										{
										}
										break;
									default:
										break;
								}
                            }
                        }

						
						// Each raw Pop is followed by selecting the new top through the property,
						// so EditParameter is copied from each parent in turn.
						ViewStack.Pop();
                        SelectedParameter = ViewStack.Peek().Parameter;

						ViewStack.Pop();
						SelectedParameter = ViewStack.Peek().Parameter;

						this.ChildrenOfSelectedParameter = null;
                        if (ViewStack.Count == 1)
                        {
                            _selectedParameter = null;
                            OnPropertyChanged("SelectedParameter");

                        }

                        OnPropertyChanged("IsBackButtonVisible");
                        OnPropertyChanged("IsHomeButtonVisible");
                        ParameterToExitFirst = null;
                    }
                    else if (SelectedParameter.GetType() == typeof(ParameterGroupWithMsgAndAction))
                    {
                        // Message groups have a single enter action and a single leave action
                        // instead of lists. Their writes run synchronously on the UI thread
                        // without the one-second spacing.
                        if (ParameterToExitFirst != null)
                        {
                            if (ParameterToExitFirst.GetType() == typeof(ParameterGroupWithMsgAndAction))
                            {
                                switch (((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState)
                                {
                                    case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_GroupEntered:
                                        break;

                                    // OK on the enter message replaces it with the group screen
                                    // and writes the enter action, if its ids parse.
                                    case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnEnter:
                                        ViewStack.Pop();
                                        ((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState = ParameterGroupWithMsgAndAction.ViewState_e.ViewState_GroupEntered;
                                        this.ViewStack.Push(new ParameterGroupWithMsgAndActionViewTypeViewModel() { Parameter = SelectedParameter });
                                        OnPropertyChanged("IsOkButtonVisible");
                                        ParameterGroupWithMsgAndAction group = SelectedParameter as ParameterGroupWithMsgAndAction;
                                        if (group != null)
                                        {
                                            ParameterFloat tempParameter = new ParameterFloat();
                                            ushort tempUShort;
                                            bool ackFlag = true;
                                            ackFlag &= ushort.TryParse(group.ActionOnEnter.ParaId, out tempUShort);
                                            tempParameter.ParaId = tempUShort;

                                            ackFlag &= ushort.TryParse(group.ActionOnEnter.SubId, out tempUShort);
                                            tempParameter.SubId = tempUShort;
                                            tempParameter.RawValue = group.ActionOnEnter.Value;

                                            // Skipped when ParaId or SubId does not parse as
                                            // ushort, so a malformed action changes nothing on the
                                            // device.
                                            if (ackFlag)
                                                KLboxModel.WriteParameterToDevice(tempParameter);
                                        }
                                        break;
                                    // OK on a leave message pops it, writes the leave action, and
                                    // then goes back one level or home, depending on which leave
                                    // state Back or Home had set.
                                    case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveBack:
                                    case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveHome:
                                        ViewStack.Pop();

                                        ParameterGroupWithMsgAndAction leaveGroup = ParameterToExitFirst as ParameterGroupWithMsgAndAction;
                                        if (leaveGroup != null)
                                        {
                                            ParameterFloat tempParameter = new ParameterFloat();
                                            ushort tempUShort;
                                            bool ackFlag = true;
                                            ackFlag &= ushort.TryParse(leaveGroup.ActionOnLeave.ParaId, out tempUShort);
                                            tempParameter.ParaId = tempUShort;

                                            ackFlag &= ushort.TryParse(leaveGroup.ActionOnLeave.SubId, out tempUShort);
                                            tempParameter.SubId = tempUShort;
                                            tempParameter.RawValue = leaveGroup.ActionOnLeave.Value;

                                            if (ackFlag)
                                                KLboxModel.WriteParameterToDevice(tempParameter);
                                        }

                                        // Back: a second pop leaves the group screen and selects
                                        // the parent; at Home level the selection is cleared
                                        // directly.
                                        if (((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState == ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveBack)
                                        {
                                            ViewStack.Pop();
                                            SelectedParameter = ViewStack.Peek().Parameter;

                                            this.ChildrenOfSelectedParameter = null;
                                            if (ViewStack.Count == 1)
                                            {
                                                _selectedParameter = null;
                                                OnPropertyChanged("SelectedParameter");

                                            }
                                        }
                                        if (((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState == ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveHome)
                                        {
                                            while (ViewStack.Count > 1)
                                            {
                                                PopMenueStack();
                                            }
                                            this.ChildrenOfSelectedParameter = null;
                                            this.ParameterGroupsParameter = null;
                                        }

                                        OnPropertyChanged("IsBackButtonVisible");
                                        OnPropertyChanged("IsHomeButtonVisible");
                                        ParameterToExitFirst = null;
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the step buttons are gated. They are enabled when EditParameter is editable and its
        /// CanIncrement or CanDecrement returns true. Every other command string is always
        /// executable.
        /// </summary>
        private bool CanCmdEditParameter(object parameter)
        {
            string commandString = parameter.ToString();

            if (commandString.Equals("IncrementTempValue"))
            {
                EditableParameterBase editableParameter = EditParameter as EditableParameterBase;
                if (editableParameter != null)
                {
                    return editableParameter.CanIncrement();
                }
                return false;
            }
            if (commandString.Equals("DecrementTempValue"))
            {
                EditableParameterBase editableParameter = EditParameter as EditableParameterBase;
                if (editableParameter != null)
                {
                    return editableParameter.CanDecrement();
                }
                return false;
            }
            return true;
        }

        RelayCommand changeViewCommand;
        public ICommand ChangeViewCommand
        {
            get
            {
                if (changeViewCommand == null)
                {
                    changeViewCommand = new RelayCommand(param => this.ChangeView(param), param => this.CanChangeView(param));
                }
                return changeViewCommand;
            }
        }
        /// <summary>
        /// Navigation handler. 'Edit' opens the screen that fits the exact type of
        /// SelectedParameter. 'Back' and 'Home' unwind the stack while running the leave logic of
        /// action groups. The ZpEdit commands open one schedule element. The remaining strings send
        /// device commands for the auto search and EnOcean entries.
        /// </summary>
        private void ChangeView(Object parameter)
        {
            string commandString = parameter.ToString();
            // Typed view of the copy. Only Back uses it, to step the completion wizard backwards.
            EditableParameterBase param = EditParameter as EditableParameterBase;
            // These two strings are passed on unchanged as ParameterCommand and written at once;
            // the search screen stays open.
            if (commandString.Equals("SwitchSearchMode") || commandString.Equals("DropLastReceivedData"))
            {
				if (this.SelectedParameter.GetType() == typeof(ParameterKlBoxAutoSuche))
				{
					((ParameterKlBoxAutoSuche)this.SelectedParameter).ParameterCommand = commandString;
                    KLboxModel.WriteParameterToDevice((ParameterKlBoxAutoSuche)this.SelectedParameter);
					OnPropertyChanged("IsOkButtonVisible");
				}
			}
			else
			{
				// The cast expects the selection to be a ParameterEnOceanDeviceEdit and throws for
				// any other type. After the delete command is written, the device screen is popped
				// and the change stored.
				if (commandString.Equals("DeleteDevice"))
				{
						((ParameterEnOceanDeviceEdit)this.SelectedParameter).ParameterCommand = commandString;
                        KLboxModel.WriteParameterToDevice((ParameterEnOceanDeviceEdit)this.SelectedParameter);
                        PopMenueStack();
						this.StoreData();

                        OnPropertyChanged("IsOkButtonVisible");
				}
				// Opens the start-address editor. Its OK is recognised in CmdEditParameter by this
				// screen being first on the stack.
				if (commandString.Equals("StartManualAddr"))
                {
                    ParameterKlBoxStartAddrEditViewTypeViewModel startAddrEditViewModel = new ParameterKlBoxStartAddrEditViewTypeViewModel();
                    startAddrEditViewModel.Parameter = this.SelectedParameter;
                    ViewStack.Push(startAddrEditViewModel);
                    OnPropertyChanged("IsOkButtonVisible");
                }
                // Opens the name editor, whose OK is handled by the EnOcean and auto-search
                // branches of CmdEditParameter.
                if (commandString.Equals("ChangeName"))
                {
                    ParameterEnOceanNameEditViewTypeViewModel parameterEnOceanNameEditViewModel = new ParameterEnOceanNameEditViewTypeViewModel();
                    parameterEnOceanNameEditViewModel.Parameter = this.SelectedParameter;
                    ViewStack.Push(parameterEnOceanNameEditViewModel);
                    OnPropertyChanged("IsOkButtonVisible");
                }
				// The else below belongs only to this test. Every other string, including those
				// handled above, enters the chain below, where none of those strings matches.
				if (commandString.Equals("CheckIfOkButtonVisible"))
				{
					OnPropertyChanged("IsOkButtonVisible");
				}
				else
				{
					// A selection has a single type, so at most one of these tests pushes a
					// screen, and an unlisted type pushes nothing. ParameterVirtualGroupWithAction
					// matches twice: once to push its screen and once to run its enter logic.
					if (commandString.Equals("Edit"))
					{
						if (SelectedParameter != null)
						{
							if (SelectedParameter.GetType() == typeof(ParameterGroupParameterEditor))
							{
								// This entry opens no screen. It only initializes the model's
								// ParaEdit with the model's parameter interface.
								KLboxModel.ParaEdit.Initialize(KLboxModel.ParaInterface, null);
							}

							if (SelectedParameter.GetType() == typeof(ReadOnlyParameterEnOceanDeviceStatus))
								ViewStack.Push(new ReadOnlyParameterEnOceanDeviceStatusViewTypeViewModel() { Parameter = this.SelectedParameter });

							if (SelectedParameter.GetType() == typeof(ParameterInbetriebnahmeAbschluss))
							{
								((ParameterInbetriebnahmeAbschluss)SelectedParameter).ViewState = InbetriebnahmeViewState.InbetriebnahmeViewState_Auswahl;
								this.ViewStack.Push(new ParameterInbetriebnahmeAbschlussViewTypeViewModel() { Parameter = this.SelectedParameter });
							}

							// The input field is seeded with the stored start address, so the
							// search screen opens showing it.
							if (SelectedParameter.GetType() == typeof(ParameterKlBoxAutoSuche))
							{
								((ParameterKlBoxAutoSuche)SelectedParameter).InputValue = ((ParameterKlBoxAutoSuche)SelectedParameter).StartAddrString;
								ViewStack.Push(new ParameterKlBoxAutoSucheViewTypeViewModel() { Parameter = this.SelectedParameter });
							}

							if (SelectedParameter.GetType() == typeof(ParameterEnOceanDeviceEdit))
								ViewStack.Push(new ParameterEnOceanDeviceEditViewTypeViewModel() { Parameter = this.SelectedParameter });

							if (SelectedParameter.GetType() == typeof(ParameterCodeInput))
								ViewStack.Push(new ParameterCodeInputViewTypeViewModel() { Parameter = this.SelectedParameter });

							if (SelectedParameter.GetType() == typeof(ParameterHomeLeftGroup))
								ViewStack.Push(new ParameterGroupViewTypeViewModel() { Parameter = this.SelectedParameter });

							if (SelectedParameter.GetType() == typeof(ParameterHomeRightGroup))
								ViewStack.Push(new ParameterGroupViewTypeViewModel() { Parameter = this.SelectedParameter });


							if (SelectedParameter.GetType() == typeof(ParameterGroup))
								ViewStack.Push(new ParameterViewTypeViewModel() { Parameter = this.SelectedParameter });

                            if (SelectedParameter.GetType() == typeof(ParameterVirtualGroup))
                                ViewStack.Push(new ParameterViewTypeViewModel() { Parameter = this.SelectedParameter });
                            if (SelectedParameter.GetType() == typeof(ParameterVirtualGroupWithAction))
                                ViewStack.Push(new ParameterViewTypeViewModel() { Parameter = this.SelectedParameter });

							// A group that is not styled as enabled shows its message instead of
							// its content. OK then replaces the message with the group screen.
							if (SelectedParameter.GetType() == typeof(ParameterGroupWithEnterMsgIfDisabled))
							{
								if (this.SelectedParameter.IsElementEnabledStyle)
								{
									ViewStack.Push(new ParameterGroupWithEnterMsgIfDisabledViewTypeViewModel() { Parameter = this.SelectedParameter });
								}
								else
								{
									this.ViewStack.Push(new MessageViewTypeViewModel() { Parameter = this.SelectedParameter });
                                    OnPropertyChanged("IsOkButtonVisible");
                                    OnPropertyChanged("IsHomeButtonVisible");
								}
							}

							if (SelectedParameter.GetType() == typeof(ParameterMultiStateWithEnterMsg))
							{
								// ShowMessage decides whether a message comes before the value
								// editor. If it does, OK on that message opens the editor through
								// CmdEditParameter.
								if (((ParameterMultiStateWithEnterMsg)this.SelectedParameter).ShowMessage())
								{
									this.ViewStack.Push(new MessageViewTypeViewModel() { Parameter = this.SelectedParameter });
                                    OnPropertyChanged("IsOkButtonVisible");
                                    OnPropertyChanged("IsHomeButtonVisible");
								}
								else
								{
									this.SelectedValueString = ((ParameterMultiState)this.SelectedParameter).ActualState();

									ParameterMultiStateEditViewTypeViewModel parameterMultiStateEditViewModel = new ParameterMultiStateEditViewTypeViewModel();
									parameterMultiStateEditViewModel.Parameter = this.SelectedParameter;
									this.ViewStack.Push(parameterMultiStateEditViewModel);
								}
							}

                            // The enter message is shown first and the group is remembered in
                            // ParameterToExitFirst. OK on the message runs the enter action, and
                            // Back or Home later go through the leave message.
                            if (SelectedParameter.GetType() == typeof(ParameterGroupWithMsgAndAction))
                            {
                                ((ParameterGroupWithMsgAndAction)this.SelectedParameter).ViewState = ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnEnter;
                                ParameterToExitFirst = this.SelectedParameter;
                                this.ViewStack.Push(new MessageViewTypeViewModel() { Parameter = this.SelectedParameter });
                                OnPropertyChanged("IsOkButtonVisible");
                                OnPropertyChanged("IsHomeButtonVisible");
                            }

                            // These groups open at once in GroupEntered and run their enter
                            // actions straight away. The cast requires a
                            // ParameterGroupWithActionAndMsgOnFail to also be a
                            // ParameterGroupWithAction.
                            if (SelectedParameter.GetType() == typeof(ParameterGroupWithAction) || SelectedParameter.GetType() == typeof(ParameterGroupWithActionAndMsgOnFail))
                            {
                                ((ParameterGroupWithAction)this.SelectedParameter).ViewState = ParameterGroupWithAction.ViewState_e.ViewState_GroupEntered;
                                ParameterToExitFirst = this.SelectedParameter;
                                ParameterGroupWithAction group = SelectedParameter as ParameterGroupWithAction;
                                // The group screen is pushed before the actions run. A failure
                                // message pushed by ConnectDevice therefore lands on top of it.
                                this.ViewStack.Push(new ParameterViewTypeViewModel() { Parameter = this.SelectedParameter });
                                if (group != null)
                                {
                                    foreach (ParameterAction action in group.ActionOnEnter)
                                    {
                                        switch (action.Command)
                                        {
											case "ParaAccessWrite":
												ParameterFloat tempParameter = new ParameterFloat();
												ushort tempUShort;
												bool ackFlag = true;
												ackFlag &= ushort.TryParse(action.ParaId, out tempUShort);
												tempParameter.ParaId = tempUShort;

												ackFlag &= ushort.TryParse(action.SubId, out tempUShort);
												tempParameter.SubId = tempUShort;
												tempParameter.RawValue = action.Value;

												if (ackFlag)
												{
													Task.Factory.StartNew((vm) =>
													{
														KLboxModel.WriteParameterToDevice(tempParameter);
													}, this);
												}
												System.Threading.Thread.Sleep(1000);
												break;
											case "ConnectDevice":
												TALTEDEXParaInterface hespInterface = new TALTEDEXParaInterface();
												byte connectAddress;
												byte.TryParse(action.ConnectAddr, out connectAddress);
												// Here the new interface is shut down before the
												// one-address search, unlike the other ConnectDevice
												// paths.
												hespInterface.ShutDown();
												if (KLboxModel.SerialInterfacePortString != string.Empty)
												{
													if (hespInterface.HeSpV2LookForDevices(KLboxModel.SerialInterfacePortString, connectAddress, connectAddress, true, true) > 0)
													{
														if (hespInterface.Devices.Count > 0)
															KLboxModel.InitializeHespDevice(hespInterface, hespInterface.Devices[0]);
														else
														{
															// A failed connect on a failure group sets its text
															// and pushes a message screen. OK there reaches the
															// failure-group branch of CmdEditParameter, which
															// pops both the message and the group screen.
															if (this.SelectedParameter.GetType() == typeof(ParameterGroupWithActionAndMsgOnFail))
															{
																((ParameterGroupWithActionAndMsgOnFail)this.SelectedParameter).MsgOnFail = "Verbindung konnte nicht hergestellt werden, bitte versuchen Sie es erneut.";
																this.ViewStack.Push(new MessageViewTypeViewModel() { Parameter = this.SelectedParameter });
															}
														}
													}
													else
													{
														if (this.SelectedParameter.GetType() == typeof(ParameterGroupWithActionAndMsgOnFail))
														{
															((ParameterGroupWithActionAndMsgOnFail)this.SelectedParameter).MsgOnFail = "Verbindung konnte nicht hergestellt werden, bitte versuchen Sie es erneut.";
															this.ViewStack.Push(new MessageViewTypeViewModel() { Parameter = this.SelectedParameter });
														}
													}
												}
												break;
											default:
												break;
										}
									}
								}
                                OnPropertyChanged("IsOkButtonVisible");
                                OnPropertyChanged("IsHomeButtonVisible");
							}

                            // The screen for this type was already pushed by the
                            // ParameterVirtualGroupWithAction test above. This block only sets the
                            // state, remembers the group and runs the enter actions.
                            if (SelectedParameter.GetType() == typeof(ParameterVirtualGroupWithAction))
                            {
                                ((ParameterVirtualGroupWithAction)this.SelectedParameter).ViewState = ParameterVirtualGroupWithAction.ViewState_e.ViewState_GroupEntered;
                                ParameterToExitFirst = this.SelectedParameter;
								ParameterVirtualGroupWithAction group = SelectedParameter as ParameterVirtualGroupWithAction;
								if (group != null)
                                {
									foreach (ParameterAction action in group.ActionOnEnter)
									{
										switch (action.Command)
										{
											case "ParaAccessWrite":
												ParameterFloat tempParameter = new ParameterFloat();
												ushort tempUShort;
												bool ackFlag = true;
												ackFlag &= ushort.TryParse(action.ParaId, out tempUShort);
												tempParameter.ParaId = tempUShort;

												ackFlag &= ushort.TryParse(action.SubId, out tempUShort);
												tempParameter.SubId = tempUShort;
												tempParameter.RawValue = action.Value;

												if (ackFlag)
												{
													Task.Factory.StartNew((vm) =>
													{
														KLboxModel.WriteParameterToDevice(tempParameter);
													}, this);
												}
												System.Threading.Thread.Sleep(1000);
												break;
											case "ConnectDevice":
												TALTEDEXParaInterface hespInterface = new TALTEDEXParaInterface();
												byte connectAddress;
												byte.TryParse(action.ConnectAddr, out connectAddress);
												if (KLboxModel.SerialInterfacePortString != string.Empty)
												{
													if (hespInterface.HeSpV2LookForDevices(KLboxModel.SerialInterfacePortString, connectAddress, connectAddress, true, true) > 0)
													{
														if (hespInterface.Devices.Count > 0)
															KLboxModel.InitializeHespDevice(hespInterface, hespInterface.Devices[0]);
														else
														{
															if (this.SelectedParameter.GetType() == typeof(ParameterGroupWithActionAndMsgOnFail))
															{
																((ParameterGroupWithActionAndMsgOnFail)this.SelectedParameter).MsgOnFail = "Verbindung konnte nicht hergestellt werden, bitte versuchen Sie es erneut.";
																this.ViewStack.Push(new MessageViewTypeViewModel() { Parameter = this.SelectedParameter });
															}
														}
													}
													else
													{
														if (this.SelectedParameter.GetType() == typeof(ParameterGroupWithActionAndMsgOnFail))
														{
															((ParameterGroupWithActionAndMsgOnFail)this.SelectedParameter).MsgOnFail = "Verbindung konnte nicht hergestellt werden, bitte versuchen Sie es erneut.";
															this.ViewStack.Push(new MessageViewTypeViewModel() { Parameter = this.SelectedParameter });
														}
													}
												}
												break;
											default:
												break;
										}
									}
								}
                                OnPropertyChanged("IsOkButtonVisible");
                                OnPropertyChanged("IsHomeButtonVisible");
							}

                            // A read-only virtual entry that acts as a group opens like a group.
                            // Plain read-only values open the display screen, which has no OK
                            // path.
                            if (SelectedParameter.GetType() == typeof(ReadOnlyParameterVirtual) && SelectedParameter.IsVirtualGroup)
                                ViewStack.Push(new ParameterViewTypeViewModel() { Parameter = this.SelectedParameter });
                            if (SelectedParameter.GetType() == typeof(ReadOnlyParameterFloat))
                                ViewStack.Push(new ParameterShowViewTypeViewModel() { Parameter = this.SelectedParameter });
                            if (SelectedParameter.GetType() == typeof(ReadOnlyParameterMultiState))
                                ViewStack.Push(new ParameterShowViewTypeViewModel() { Parameter = this.SelectedParameter });


                            // A ParameterFloat is edited as text, and its OK visibility comes from
                            // IsLocalOkButtonVisible on the copy.
                            if (SelectedParameter.GetType() == typeof(ParameterFloat))
                            {
                                ViewStack.Push(new ParameterStringValueEditViewTypeViewModel() { Parameter = this.SelectedParameter });
                            }



                                if (SelectedParameter.GetType() == typeof(ParameterVirtualFloat))
                            {
                                ViewStack.Push(new ParameterEditViewTypeViewModel() { Parameter = this.SelectedParameter });
                            }

                            if (SelectedParameter.GetType() == typeof(ParameterFloatWithMinMaxDependency))
                            {
                                ViewStack.Push(new ParameterEditViewTypeViewModel() { Parameter = this.SelectedParameter });
                            }

                            if (SelectedParameter.GetType() == typeof(ParameterBinary))
                            {
                                ViewStack.Push(new ParameterEditViewTypeViewModel() { Parameter = this.SelectedParameter });
                            }

                            // The string editor starts with the current Value as its
                            // SelectedValue, so OK without changes writes the same text back.
                            if (SelectedParameter.GetType() == typeof(ParameterString))
                            {
                                ((ParameterString)SelectedParameter).SelectedValue = ((ParameterString)SelectedParameter).Value;
                                ViewStack.Push(new ParameterStringEditViewTypeViewModel() { Parameter = this.SelectedParameter });
                            }

                            if (SelectedParameter.GetType() == typeof(ParameterScheduleEdit))
                            {
                                ViewStack.Push(new ParameterZpDaySelectionViewTypeViewModel() { Parameter = this.SelectedParameter });
                            }

                            if (SelectedParameter.GetType() == typeof(ParameterScheduleShow))
                            {
                                ViewStack.Push(new ParameterZpSingleDaySelectionViewTypeViewModel() { Parameter = this.SelectedParameter });
                            }

                            // Both the selection and its copy start in source-day selection. OK
                            // dispatches on the copy's state, and Back checks the selection's
                            // state.
                            if (SelectedParameter.GetType() == typeof(ParameterScheduleCopy))
                            {
                                ((ParameterScheduleCopy)SelectedParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_SOURCE_DAY_SELECTION;
                                ((ParameterScheduleCopy)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_SOURCE_DAY_SELECTION;

                                ViewStack.Push(new ParameterZpCopySingleDaySelectionViewTypeViewModel() { Parameter = this.SelectedParameter });
                            }

                            // No screen is opened. The selection is written at once when
                            // CanSwitchState allows it, and the list stays visible.
                            if (SelectedParameter.GetType() == typeof(ParameterSchalttest))
                            {
								EditableParameterBase parameterSchalttest = SelectedParameter as EditableParameterBase;
                                if (parameterSchalttest != null)
                                {
                                    if (((ParameterSchalttest)parameterSchalttest).CanSwitchState())
										KLboxModel.WriteParameterToDevice(parameterSchalttest);
								}
                            }

                            // Multi-state editors start with the current state selected, so OK
                            // without a change writes the same key back.
                            if (SelectedParameter.GetType() == typeof(ParameterMultiState))
                            {
                                this.SelectedValueString = ((ParameterMultiState)this.SelectedParameter).ActualState();


                                ParameterMultiStateEditViewTypeViewModel parameterMultiStateEditViewModel = new ParameterMultiStateEditViewTypeViewModel();
                                parameterMultiStateEditViewModel.Parameter = this.SelectedParameter;
                                this.ViewStack.Push(parameterMultiStateEditViewModel);
                            }

							if (SelectedParameter.GetType() == typeof(ParameterVirtualMultiState))
							{
								this.SelectedValueString = ((ParameterVirtualMultiState)this.SelectedParameter).ActualState();


								ParameterVirtualMultiStateEditViewTypeViewModel parameterVirtualMultiStateEditViewModel = new ParameterVirtualMultiStateEditViewTypeViewModel();
								parameterVirtualMultiStateEditViewModel.Parameter = this.SelectedParameter;
								this.ViewStack.Push(parameterVirtualMultiStateEditViewModel);
							}

                            if (SelectedParameter.GetType() == typeof(ParameterVirtualMultiStateBetriebsart))
                            {
                                this.SelectedValueString = ((ParameterVirtualMultiStateBetriebsart)this.SelectedParameter).ActualState();

                                ParameterVirtualMultiStateEditViewTypeViewModel parameterVirtualMultiStateEditViewModel = new ParameterVirtualMultiStateEditViewTypeViewModel();
                                parameterVirtualMultiStateEditViewModel.Parameter = this.SelectedParameter;
                                this.ViewStack.Push(parameterVirtualMultiStateEditViewModel);
                            }

							if (SelectedParameter.GetType() == typeof(ParameterVirtualMultiStateWithConfirmation))
                            {
                                this.SelectedValueString = ((ParameterVirtualMultiStateWithConfirmation)this.SelectedParameter).ActualState();

                                ParameterVirtualMultiStateEditViewTypeViewModel parameterVirtualMultiStateEditViewModel = new ParameterVirtualMultiStateEditViewTypeViewModel();
                                parameterVirtualMultiStateEditViewModel.Parameter = this.SelectedParameter;
                                this.ViewStack.Push(parameterVirtualMultiStateEditViewModel);
                            }

							// A dataset starts at its first state rather than the current one. An
							// empty ParameterStates would throw on index 0.
							if (SelectedParameter.GetType() == typeof(ParameterDataset))
							{
								this.SelectedValueString = ((ParameterDataset)this.SelectedParameter).ParameterStates[0];


								ParameterDatasetViewTypeViewModel parameterDatasetViewModel = new ParameterDatasetViewTypeViewModel();
								parameterDatasetViewModel.Parameter = this.SelectedParameter;
								this.ViewStack.Push(parameterDatasetViewModel);
							}

                            // The working copy, which the time editor edits and OK writes, is
                            // seeded with the current time of day of the PC, not with the device's
                            // value.
                            if (SelectedParameter.GetType() == typeof(ParameterTime))
                            {
								((ParameterTime)EditParameter).SelectedTime = DateTime.Now.TimeOfDay;

                                ParameterTimeEditViewTypeViewModel parameterTimeEditViewModel = new ParameterTimeEditViewTypeViewModel();
                                parameterTimeEditViewModel.Parameter = this.SelectedParameter;
                                this.ViewStack.Push(parameterTimeEditViewModel);
                            }

                            if (SelectedParameter.GetType() == typeof(ParameterDate))
                            {
                                ParameterDateEditViewTypeViewModel parameterDateEditViewModel = new ParameterDateEditViewTypeViewModel();
                                parameterDateEditViewModel.Parameter = this.SelectedParameter;
                                this.ViewStack.Push(parameterDateEditViewModel);
							}

							if (SelectedParameter.GetType() == typeof(ParameterIpAdr))
							{
								ParameterIpAdrEditViewTypeViewModel parameterIpAdrEditViewModel = new ParameterIpAdrEditViewTypeViewModel();
								parameterIpAdrEditViewModel.Parameter = this.SelectedParameter;
								this.ViewStack.Push(parameterIpAdrEditViewModel);
							}

							// The child cache is dropped after a screen was opened, so the next
							// read builds it for the current selection.
							this.ChildrenOfSelectedParameter = null;
						}
						OnPropertyChanged("IsBackButtonVisible");
						OnPropertyChanged("IsHomeButtonVisible");
					}

					// Each element command records which element is edited and switches the copy
					// to single-value editing. OK reads both of these to choose the setter and to
					// return to value editing. Time elements open the time editor.
					if (commandString.Equals("ZpEditStartSeg1"))
					{
						SelectedZp.SelectedElementType = ZpSelectedElementType.StartZeitSeg1;
						((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
						ViewStack.Push(new ParameterZpTimeEditViewTypeViewModel() { Parameter = this.SelectedParameter });
					}

					if (commandString.Equals("ZpEditStartSeg2"))
					{
						SelectedZp.SelectedElementType = ZpSelectedElementType.StartZeitSeg2;
						((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
						ViewStack.Push(new ParameterZpTimeEditViewTypeViewModel() { Parameter = this.SelectedParameter });
					}

					if (commandString.Equals("ZpEditStartSeg3"))
					{
						SelectedZp.SelectedElementType = ZpSelectedElementType.StartZeitSeg3;
						((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
						ViewStack.Push(new ParameterZpTimeEditViewTypeViewModel() { Parameter = this.SelectedParameter });
					}

					if (commandString.Equals("ZpEditStartSeg4"))
					{
						SelectedZp.SelectedElementType = ZpSelectedElementType.StartZeitSeg4;
						((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
						ViewStack.Push(new ParameterZpTimeEditViewTypeViewModel() { Parameter = this.SelectedParameter });
					}

					if (commandString.Equals("ZpEditEndeSeg1"))
					{
						SelectedZp.SelectedElementType = ZpSelectedElementType.EndZeitSeg1;
						((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
						ViewStack.Push(new ParameterZpTimeEditViewTypeViewModel() { Parameter = this.SelectedParameter });
					}

					if (commandString.Equals("ZpEditEndeSeg2"))
					{
						SelectedZp.SelectedElementType = ZpSelectedElementType.EndZeitSeg2;
						((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
						ViewStack.Push(new ParameterZpTimeEditViewTypeViewModel() { Parameter = this.SelectedParameter });
					}

					if (commandString.Equals("ZpEditEndeSeg3"))
					{
						SelectedZp.SelectedElementType = ZpSelectedElementType.EndZeitSeg3;
						((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
						ViewStack.Push(new ParameterZpTimeEditViewTypeViewModel() { Parameter = this.SelectedParameter });
					}

					if (commandString.Equals("ZpEditEndeSeg4"))
					{
						SelectedZp.SelectedElementType = ZpSelectedElementType.EndZeitSeg4;
						((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
						ViewStack.Push(new ParameterZpTimeEditViewTypeViewModel() { Parameter = this.SelectedParameter });
					}

					// Ventilation-step elements open the step editor. OK sends them to
					// SetzeLuftstufeImZeitprogramm instead of the time setter.
					if (commandString.Equals("ZpEditLuftstufeSeg1"))
                    {
                        SelectedZp.SelectedElementType = ZpSelectedElementType.LuftstufeSeg1;
                        ((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
                        ViewStack.Push(new ParameterZpLuftstufeEditViewTypeViewModel() { Parameter = this.SelectedParameter });
                    }

                    if (commandString.Equals("ZpEditLuftstufeSeg2"))
                    {
                        SelectedZp.SelectedElementType = ZpSelectedElementType.LuftstufeSeg2;
                        ((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
                        ViewStack.Push(new ParameterZpLuftstufeEditViewTypeViewModel() { Parameter = this.SelectedParameter });
                    }

                    if (commandString.Equals("ZpEditLuftstufeSeg3"))
                    {
                        SelectedZp.SelectedElementType = ZpSelectedElementType.LuftstufeSeg3;
                        ((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
                        ViewStack.Push(new ParameterZpLuftstufeEditViewTypeViewModel() { Parameter = this.SelectedParameter });
                    }

                    if (commandString.Equals("ZpEditLuftstufeSeg4"))
                    {
                        SelectedZp.SelectedElementType = ZpSelectedElementType.LuftstufeSeg4;
                        ((ParameterScheduleEdit)EditParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_EDIT_SINGLE_VALUE;
                        ViewStack.Push(new ParameterZpLuftstufeEditViewTypeViewModel() { Parameter = this.SelectedParameter });
                    }

                    // Back first undoes sub-states. The schedule selection is cleared, the copy
                    // flow returns to source-day selection, and wizard steps go back one state. A
                    // pending action group then runs its leave logic; otherwise one screen is
                    // popped.
                    if (commandString.Equals("Back"))
                    {
                        if (SelectedParameter != null)
                        {
                            //Zeitprogramm
                            if (SelectedParameter.GetType() == typeof(ParameterScheduleEdit))
                            {
                                // Leaving value editing clears the selection on the schedule
                                // entry, so the next visit starts without one.
                                if (((ParameterScheduleEdit)SelectedParameter).ViewState == ZpViewState_e.ZP_VIEW_STATE_EDIT_VALUES)
                                    ((ParameterScheduleEdit)SelectedParameter).ClearSelection();

                            }
                            //Zeitprogramm
                            if (SelectedParameter.GetType() == typeof(ParameterScheduleCopy))
                            {
                                // Going back from target-day selection resets the state, so the
                                // next OK fixes a source day again.
                                if (((ParameterScheduleCopy)SelectedParameter).ViewState == ZpViewState_e.ZP_VIEW_STATE_TARGET_DAY_SELECTION)
                                    ((ParameterScheduleCopy)SelectedParameter).ViewState = ZpViewState_e.ZP_VIEW_STATE_SOURCE_DAY_SELECTION;
                            }
                            if (SelectedParameter.GetType() == typeof(ParameterInbetriebnahmeAbschluss))
                            {
                                if (param != null)
                                {
                                    // Example: in the third wizard state, Back moves to the second
                                    // and returns while the screen stays. Only from Auswahl does
                                    // Back fall through and pop the wizard.
                                    if (((ParameterInbetriebnahmeAbschluss)param).ViewState > InbetriebnahmeViewState.InbetriebnahmeViewState_Auswahl)
                                    {
										((ParameterInbetriebnahmeAbschluss)param).ViewState -= 1;
										return;
									}
                                }
                            }
							// With an action group pending, Back handles its leave logic here and
							// returns before the plain pop below.
							if (ParameterToExitFirst != null)
							{
								if (ParameterToExitFirst.GetType() == typeof(ParameterGroupWithAction))
								{
									// The leave actions come from SelectedParameter, so they run
									// only while the group itself is selected. When a deeper entry
									// is selected, only the pop happens and ParameterToExitFirst
									// stays set for a later Back.
									ParameterGroupWithAction leaveGroup = SelectedParameter as ParameterGroupWithAction;
									if (leaveGroup != null)
									{
										foreach (ParameterAction action in leaveGroup.ActionOnLeave)
										{
											switch (action.Command)
                                            {
                                                case "ParaAccessWrite":
                                                    ParameterFloat tempParameter = new ParameterFloat();
                                                    ushort tempUShort;
                                                    bool ackFlag = true;
                                                    ackFlag &= ushort.TryParse(action.ParaId, out tempUShort);
                                                    tempParameter.ParaId = tempUShort;

                                                    ackFlag &= ushort.TryParse(action.SubId, out tempUShort);
                                                    tempParameter.SubId = tempUShort;
                                                    tempParameter.RawValue = action.Value;

                                                    if (ackFlag)
                                                    {
                                                        Task.Factory.StartNew((vm) =>
                                                        {
                                                            KLboxModel.WriteParameterToDevice(tempParameter);
                                                        }, this);
                                                    }
                                                    System.Threading.Thread.Sleep(1000);
                                                    break;
												case "DisconnectDevice":
													try
													{
														// The null check skips ShutDown without a serial
														// interface but still deinitializes the model. Any
														// exception from either call is swallowed.
														if (KLboxModel.SerialParaInterface != null)
															KLboxModel.SerialParaInterface.ShutDown();
														KLboxModel.DeInitializeHespDevice();
													}
													catch (System.Exception)
													{
													}
													break;
                                                default:
                                                    break;
                                            }
                                        }
                                        PopMenueStack();
                                        ParameterToExitFirst = null;
                                    }
                                    else
                                    {
                                        PopMenueStack();
                                    }
                                    this.ChildrenOfSelectedParameter = null;
                                    if (ViewStack.Count == 1)
                                    {
                                        _selectedParameter = null;
                                        OnPropertyChanged("SelectedParameter");

                                    }
                                    OnPropertyChanged("IsOkButtonVisible");
                                    OnPropertyChanged("IsBackButtonVisible");
                                    OnPropertyChanged("IsHomeButtonVisible");
                                    return;
                                }

								// The same Back handling for failure groups: leave actions run
								// only while the group itself is selected, and otherwise one
								// screen is popped.
								if (ParameterToExitFirst.GetType() == typeof(ParameterGroupWithActionAndMsgOnFail))
								{
									ParameterGroupWithActionAndMsgOnFail leaveGroup = SelectedParameter as ParameterGroupWithActionAndMsgOnFail;
									if (leaveGroup != null)
									{
										foreach (ParameterAction action in leaveGroup.ActionOnLeave)
										{
											switch (action.Command)
                                            {
                                                case "ParaAccessWrite":
                                                    ParameterFloat tempParameter = new ParameterFloat();
                                                    ushort tempUShort;
                                                    bool ackFlag = true;
                                                    ackFlag &= ushort.TryParse(action.ParaId, out tempUShort);
                                                    tempParameter.ParaId = tempUShort;

                                                    ackFlag &= ushort.TryParse(action.SubId, out tempUShort);
                                                    tempParameter.SubId = tempUShort;
                                                    tempParameter.RawValue = action.Value;

                                                    if (ackFlag)
                                                    {
                                                        Task.Factory.StartNew((vm) =>
                                                        {
                                                            KLboxModel.WriteParameterToDevice(tempParameter);
                                                        }, this);
                                                    }
                                                    System.Threading.Thread.Sleep(1000);
                                                    break;
												case "DisconnectDevice":
													try
													{
														if (KLboxModel.SerialParaInterface != null)
															KLboxModel.SerialParaInterface.ShutDown();
														KLboxModel.DeInitializeHespDevice();
													}
													catch (System.Exception)
													{
													}
													break;
                                                default:
                                                    break;
                                            }
                                        }
                                        PopMenueStack();
                                        ParameterToExitFirst = null;
                                    }
                                    else
                                    {
                                        PopMenueStack();
                                    }
                                    this.ChildrenOfSelectedParameter = null;
                                    if (ViewStack.Count == 1)
                                    {
                                        _selectedParameter = null;
                                        OnPropertyChanged("SelectedParameter");

                                    }
                                    OnPropertyChanged("IsOkButtonVisible");
                                    OnPropertyChanged("IsBackButtonVisible");
                                    OnPropertyChanged("IsHomeButtonVisible");
                                    return;
                                }

								// For virtual groups the leave actions also come from
								// SelectedParameter. The pop and the reset of ParameterToExitFirst
								// happen whether or not they ran.
								if (ParameterToExitFirst.GetType() == typeof(ParameterVirtualGroupWithAction))
								{
									ParameterVirtualGroupWithAction leaveGroup = SelectedParameter as ParameterVirtualGroupWithAction;
									if (leaveGroup != null)
									{
										foreach (ParameterAction action in leaveGroup.ActionOnLeave)
										{
											switch (action.Command)
											{
												case "ParaAccessWrite":
													ParameterFloat tempParameter = new ParameterFloat();
													ushort tempUShort;
													bool ackFlag = true;
													ackFlag &= ushort.TryParse(action.ParaId, out tempUShort);
													tempParameter.ParaId = tempUShort;

													ackFlag &= ushort.TryParse(action.SubId, out tempUShort);
													tempParameter.SubId = tempUShort;
													tempParameter.RawValue = action.Value;

													if (ackFlag)
													{
														Task.Factory.StartNew((vm) =>
														{
															KLboxModel.WriteParameterToDevice(tempParameter);
														}, this);
													}
													System.Threading.Thread.Sleep(1000);
													break;
												case "DisconnectDevice":
													try
													{
														KLboxModel.SerialParaInterface.ShutDown();
														KLboxModel.DeInitializeHespDevice();
													}
													catch
													{
													}
													break;
												default:
													break;
											}
										}
									}

									// A raw Pop is used here, so the selection is reassigned from
									// the new top through the property, which also makes a fresh
									// copy.
									ViewStack.Pop();
									SelectedParameter = ViewStack.Peek().Parameter;
                                    this.ChildrenOfSelectedParameter = null;
                                    if (ViewStack.Count == 1)
                                    {
                                        _selectedParameter = null;
                                        OnPropertyChanged("SelectedParameter");

                                    }
                                    OnPropertyChanged("IsOkButtonVisible");
                                    OnPropertyChanged("IsBackButtonVisible");
                                    OnPropertyChanged("IsHomeButtonVisible");
                                    ParameterToExitFirst = null;
                                    return;
                                }
                                // Message groups leave in two steps. Back inside the group
                                // switches to OnLeaveBack and pushes the leave message, and OK on
                                // that message runs the leave action. Back on a leave message
                                // resets to GroupEntered and pushes the group screen again.
                                if (ParameterToExitFirst.GetType() == typeof(ParameterGroupWithMsgAndAction))
                                {
                                    switch (((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState)
                                    {
                                        case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_GroupEntered:
                                            ((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState = ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveBack;
                                            this.SelectedParameter = ParameterToExitFirst;
                                            this.ViewStack.Push(new MessageViewTypeViewModel() { Parameter = SelectedParameter });
                                            OnPropertyChanged("IsOkButtonVisible");
                                            OnPropertyChanged("IsHomeButtonVisible");
                                            return;

                                        // MessageOnEnter breaks out to the plain pop below. The
                                        // enter message is left without its enter action, and
                                        // ParameterToExitFirst stays set.
                                        case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnEnter:
                                            break;
                                        case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveBack:
                                        case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveHome:
                                            ((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState = ParameterGroupWithMsgAndAction.ViewState_e.ViewState_GroupEntered;
                                            this.ViewStack.Push(new ParameterGroupWithMsgAndActionViewTypeViewModel() { Parameter = ParameterToExitFirst });
                                            OnPropertyChanged("IsOkButtonVisible");
                                            OnPropertyChanged("IsHomeButtonVisible");
                                            return;
                                    }
                                }
                            }
                        }


                        // Plain Back pops one screen, and the child cache is dropped so that the
                        // parent's children are rebuilt.
                        PopMenueStack();
                        this.ChildrenOfSelectedParameter = null;
                        if (ViewStack.Count == 1)
                        {
                            _selectedParameter = null;
                            OnPropertyChanged("SelectedParameter");

                        }
                        OnPropertyChanged("IsOkButtonVisible");
                        OnPropertyChanged("IsBackButtonVisible");
                        OnPropertyChanged("IsHomeButtonVisible");
                    }
                    // Home runs the leave logic of a pending action group and then unwinds to the
                    // home screen. A message group first shows its leave message and returns, and
                    // OK on that message completes the way home.
                    if (commandString.Equals("Home"))
                    {
                        if (SelectedParameter != null && SelectedParameter.GetType() == typeof(ParameterScheduleEdit))
                            ((ParameterScheduleEdit)SelectedParameter).ClearSelection();
                        // The leave actions come from ParameterToExitFirst for normal and failure
                        // groups, so they run even while a deeper entry is selected.
                        if (ParameterToExitFirst != null)
                        {
                            if (ParameterToExitFirst.GetType() == typeof(ParameterGroupWithAction))
                            {
                                // For normal groups the leave actions are taken from
                                // ParameterToExitFirst, unlike Back, which takes them from the
                                // selection.
                                ParameterGroupWithAction leaveGroup = ParameterToExitFirst as ParameterGroupWithAction;
								if (leaveGroup != null)
								{
									foreach (ParameterAction action in leaveGroup.ActionOnLeave)
									{
										switch (action.Command)
										{
											case "ParaAccessWrite":
												ParameterFloat tempParameter = new ParameterFloat();
												ushort tempUShort;
												bool ackFlag = true;
												ackFlag &= ushort.TryParse(action.ParaId, out tempUShort);
												tempParameter.ParaId = tempUShort;

												ackFlag &= ushort.TryParse(action.SubId, out tempUShort);
												tempParameter.SubId = tempUShort;
												tempParameter.RawValue = action.Value;

												if (ackFlag)
												{
													Task.Factory.StartNew((vm) =>
													{
														KLboxModel.WriteParameterToDevice(tempParameter);
													}, this);
												}
												System.Threading.Thread.Sleep(1000);
												break;
											case "DisconnectDevice":
												try
												{
													KLboxModel.SerialParaInterface.ShutDown();
													KLboxModel.DeInitializeHespDevice();
												}
												catch
												{
												}
												break;
											default:
												break;
										}
									}
								}

								while (ViewStack.Count > 1)
                                {
                                    PopMenueStack();
                                }
                                this.ChildrenOfSelectedParameter = null;
                                this.ParameterGroupsParameter = null;
                                OnPropertyChanged("IsOkButtonVisible");
                                OnPropertyChanged("IsBackButtonVisible");
                                OnPropertyChanged("IsHomeButtonVisible");
                                ParameterToExitFirst = null;
                            }
							else if (ParameterToExitFirst.GetType() == typeof(ParameterGroupWithActionAndMsgOnFail))
							{
								ParameterGroupWithActionAndMsgOnFail leaveGroup = ParameterToExitFirst as ParameterGroupWithActionAndMsgOnFail;
								if (leaveGroup != null)
								{
									foreach (ParameterAction action in leaveGroup.ActionOnLeave)
									{
										switch (action.Command)
										{
											case "ParaAccessWrite":
												ParameterFloat tempParameter = new ParameterFloat();
												ushort tempUShort;
												bool ackFlag = true;
												ackFlag &= ushort.TryParse(action.ParaId, out tempUShort);
												tempParameter.ParaId = tempUShort;

												ackFlag &= ushort.TryParse(action.SubId, out tempUShort);
												tempParameter.SubId = tempUShort;
												tempParameter.RawValue = action.Value;

												if (ackFlag)
												{
													Task.Factory.StartNew((vm) =>
													{
														KLboxModel.WriteParameterToDevice(tempParameter);
													}, this);
												}
												System.Threading.Thread.Sleep(1000);
												break;
											case "DisconnectDevice":
												try
												{
													KLboxModel.SerialParaInterface.ShutDown();
													KLboxModel.DeInitializeHespDevice();
												}
												catch
												{
												}
												break;
											default:
												break;
										}
									}
								}

								while (ViewStack.Count > 1)
								{
									PopMenueStack();
								}
								this.ChildrenOfSelectedParameter = null;
								this.ParameterGroupsParameter = null;
								OnPropertyChanged("IsOkButtonVisible");
								OnPropertyChanged("IsBackButtonVisible");
								OnPropertyChanged("IsHomeButtonVisible");
								ParameterToExitFirst = null;
							}
							else if (ParameterToExitFirst.GetType() == typeof(ParameterVirtualGroupWithAction))
							{
								// For virtual groups Home takes the leave actions from
								// SelectedParameter, so they run only while the group itself is
								// selected.
								ParameterVirtualGroupWithAction leaveGroup = SelectedParameter as ParameterVirtualGroupWithAction;
								if (leaveGroup != null)
								{
									foreach (ParameterAction action in leaveGroup.ActionOnLeave)
									{
										switch (action.Command)
										{
											case "ParaAccessWrite":
												ParameterFloat tempParameter = new ParameterFloat();
												ushort tempUShort;
												bool ackFlag = true;
												ackFlag &= ushort.TryParse(action.ParaId, out tempUShort);
												tempParameter.ParaId = tempUShort;

												ackFlag &= ushort.TryParse(action.SubId, out tempUShort);
												tempParameter.SubId = tempUShort;
												tempParameter.RawValue = action.Value;

												if (ackFlag)
												{
													Task.Factory.StartNew((vm) =>
													{
														KLboxModel.WriteParameterToDevice(tempParameter);
													}, this);
												}
												System.Threading.Thread.Sleep(1000);
												break;
											case "DisconnectDevice":
												try
												{
													KLboxModel.SerialParaInterface.ShutDown();
													KLboxModel.DeInitializeHespDevice();
												}
												catch
												{
												}
												break;
											default:
												break;
										}
									}
								}

								while (ViewStack.Count > 1)
								{
									PopMenueStack();
								}
								this.ChildrenOfSelectedParameter = null;
								this.ParameterGroupsParameter = null;
								OnPropertyChanged("IsOkButtonVisible");
								OnPropertyChanged("IsBackButtonVisible");
								OnPropertyChanged("IsHomeButtonVisible");
								ParameterToExitFirst = null;
							}
							else if (ParameterToExitFirst.GetType() == typeof(ParameterGroupWithMsgAndAction))
							{
								// Home on a message group switches it to OnLeaveHome and pushes
								// the leave message. OK on that message then unwinds everything in
								// CmdEditParameter.
								switch (((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState)
								{
									case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_GroupEntered:
										((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState = ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveHome;
										this.SelectedParameter = ParameterToExitFirst;
										this.ViewStack.Push(new MessageViewTypeViewModel() { Parameter = SelectedParameter });
										OnPropertyChanged("IsOkButtonVisible");
										OnPropertyChanged("IsHomeButtonVisible");
										return;

									case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnEnter:
										break;
									case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveBack:
									case ParameterGroupWithMsgAndAction.ViewState_e.ViewState_MessageOnLeaveHome:
										((ParameterGroupWithMsgAndAction)ParameterToExitFirst).ViewState = ParameterGroupWithMsgAndAction.ViewState_e.ViewState_GroupEntered;
										this.ViewStack.Push(new ParameterGroupWithMsgAndActionViewTypeViewModel() { Parameter = ParameterToExitFirst });
										OnPropertyChanged("IsOkButtonVisible");
										OnPropertyChanged("IsHomeButtonVisible");
										return;
								}
							}
						}


						// PopMenueStack stops at one entry, so exactly the home screen remains and
						// the selection ends up cleared.
						while (ViewStack.Count > 1)
                        {
                            PopMenueStack();
                        }
                        this.ChildrenOfSelectedParameter = null;
                        this.ParameterGroupsParameter = null;
                        OnPropertyChanged("IsBackButtonVisible");
                        OnPropertyChanged("IsHomeButtonVisible");
                    }
                }
            }
        }
        /// <summary>
        /// Pops one screen, but never the last, and derives the selection from the new top: null at
        /// Home level, otherwise the Parameter of the now visible screen. The field is written
        /// directly, so EditParameter keeps its old copy; code that needs a fresh copy assigns
        /// SelectedParameter afterwards.
        /// </summary>
        private void PopMenueStack()
        {
            if (ViewStack.Count > 1)
                ViewStack.Pop();

            if (ViewStack.Count == 1)
                _selectedParameter = null;
            else
                _selectedParameter = ViewStack.Peek().Parameter;

            OnPropertyChanged("SelectedParameter");
            OnPropertyChanged("IsBackButtonVisible");
            OnPropertyChanged("IsHomeButtonVisible");
        }
        /// <summary>
        /// Every navigation command is always allowed, and the Edit test returns the same value as
        /// the fallthrough.
        /// </summary>
        private bool CanChangeView(object parameter)
        {
            string commandString = parameter.ToString();
               
            if (commandString.Equals("Edit"))
            {
                return true;
            }
            return true;
        }

		RelayCommand connectCommand;
		public ICommand ConnectCommand
		{
			get
			{
				if (connectCommand == null)
				{
					connectCommand = new RelayCommand(param => this.Connect(param), param => this.CanConnect(param));
				}
				return connectCommand;
			}
		}
		/// <summary>
		/// Only 'USB' searches; 'ETH' and 'HESPV2' leave Devices empty, so nothing follows. Each
		/// device found is initialized and then classified by its Name. The interface kind takes
		/// the interface content plus a serial port found through WMI, and the box kind takes the
		/// box content. When both kinds are present the interface wins, and within each kind the
		/// last matching device is kept.
		/// </summary>
		private void Connect(Object parameter)
		{
			TALTEDEXParaInterface paraInterface = new TALTEDEXParaInterface();

			string commandString = parameter.ToString();
			// The command string comes from the connection screen, and a null parameter would
			// throw here as well.
			if (commandString.Equals("USB"))
			{
				// Both ids are searched with the same interface object, and the results accumulate
				// in its Devices list.
				paraInterface.UsbLookForDevices(0x24A8, -1);
				paraInterface.UsbLookForDevices(0x1252, -1);
			}

			if (commandString.Equals("ETH"))
			{

			}

			if (commandString.Equals("HESPV2"))
			{

			}
			// With no device found, the connection screen stays on top and no notification is
			// raised.
			if (paraInterface.Devices.Count > 0)
			{
				Device deviceToConnect = null;
				Device mzrDevice = null;
				Device boxDevice = null;
                string serialPortString = string.Empty;

				foreach (Device device in paraInterface.Devices)
				{
					// Each device is initialized before its Name is read, including devices that
					// fit neither kind.
					device.DeviceInitialize(true, true);
					if (device.Name.Contains("MZR") || device.Name.Contains("MZB Interface"))
					{
						mzrDevice = device;
                        // Queries Win32_SerialPort for a port whose PNP device id contains the id
                        // used in the first USB search. Its DeviceID, for example 'COM5', becomes
                        // the port string that ConnectDevice actions use. When several ports match
                        // the last one wins, and a ManagementException or a runtime without WMI
                        // leaves the string empty.
                        System.Management.ManagementScope connectionScope = new ManagementScope();
                        try
                        {
                            SelectQuery serialQuery = new SelectQuery("SELECT * FROM Win32_SerialPort");
                            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(connectionScope, serialQuery))
                            using (ManagementObjectCollection serialPorts = searcher.Get())
                            {
                                foreach (ManagementObject item in serialPorts)
                                {
                                    string desc = item["Description"].ToString();
                                    string deviceId = item["DeviceID"].ToString();
                                    string pnpDeviceId = item["PNPDeviceID"].ToString();

                                    // Both the VID_ and VEN_ spellings of the id are accepted in the
                                    // PNP device id.
                                    if (pnpDeviceId.Contains("VID_24A8") || pnpDeviceId.Contains("VEN_24A8"))
                                    {
                                        USBDeviceInfo usbDevice = new USBDeviceInfo(deviceId, pnpDeviceId, desc);
                                        serialPortString = deviceId;
                                    }
                                    item.Dispose();
                                }
                            }
                        }
                        catch (ManagementException)
                        {
                        }
                        catch (NotImplementedException)
                        {
                        }
                        
					}
					else if (device.Name.Contains("Box") || device.Name.Contains("MultiZoneBox"))
						boxDevice = device;
				}

				// The interface device is preferred; the box is used only when no interface device
				// was found.
				if (mzrDevice != null)
				{
					deviceToConnect = mzrDevice;
					// The model is replaced by one read from the interface content folder, and
					// connection loss is routed to DeviceConnectionLost.
					KLboxModel = Model.Model.ReadFromDir("InterfaceContent");
					KLboxModel.OnDeviceConnectionLost = new EventHandler(this.DeviceConnectionLost);
                    KLboxModel.SerialInterfacePortString = serialPortString;
				}
				else
				{
					// With neither kind present deviceToConnect stays null. The model is then not
					// replaced, and the connection screen remains.
					if (boxDevice != null)
					{
						deviceToConnect = boxDevice;
						KLboxModel = Model.Model.ReadFromDir("BoxContent");
						KLboxModel.OnDeviceConnectionLost = new EventHandler(this.DeviceConnectionLost);
					}
				}

				// Pop removes the connection screen and exposes Home. Initialize then binds the
				// model to the chosen device through the interface that found it.
				if (deviceToConnect != null)
				{
                    ViewStack.Pop();
                    OnPropertyChanged("IsBackButtonVisible");
                    OnPropertyChanged("IsHomeButtonVisible");
                    // The manuals folder adds its groups to the content before the model's timer
                    // goes over the list.
                    if (System.IO.Directory.Exists(Properties.Settings.Default.ManualsFolder))
                        KLboxModel = Model.Model.AddDokumentationParameter(KLboxModel, Properties.Settings.Default.ManualsFolder);
                    KLboxModel.Initialize(paraInterface, deviceToConnect);
                    // The cached root and home lists were built from the model before.
                    _rootGroupsParameter = null;
                    _homeLeftGroupsParameter = null;
                    _homeRightGroupsParameter = null;
				}

				// An empty property name tells WPF bindings that all properties changed, so every
				// getter is re-read after connecting.
				OnPropertyChanged("");
			}
		}
        
		/// <summary>
		/// Always executable, whatever the command string.
		/// </summary>
		private bool CanConnect(object parameter)
		{
			string commandString = parameter.ToString();
			if (commandString.Equals("USB"))
			{
				return true;
			}

			return true;
		}

        RelayCommand serialInputCommand;
        public ICommand SerialInputCommand
        {
            get
            {
                if (serialInputCommand == null)
                {
                    serialInputCommand = new RelayCommand(param => this.InputSerialCMD(param), param => true);
                }
                return serialInputCommand;
            }
        }
        /// <summary>
        /// 'Save' looks SerialNumber up in the factory dataset file. A wrong serial or one without
        /// a dataset is reported in SerialInputMessage; the matching record is uploaded to the
        /// connected device on a background task, whose steps FactorySettingsUploadProgressChange
        /// shows.
        /// </summary>
        private void InputSerialCMD(Object parameter)
        {
            string commandString = parameter.ToString();

            if(commandString.Equals("Save")){
                KwlDataset dataset = new KwlDataset();
                dataset.ReadDatasetFromFile(Properties.Settings.Default.FactoryDatasetFile);
                string serial = SerialNumber;
                switch (dataset.CheckSerialForKnownDataset(serial))
                {
                    case KwlDatasetError_e.ERROR_SERIAL:
                        SerialInputMessage = "Seriennummer ungültig";
                        break;
                    case KwlDatasetError_e.ERROR_DATASET_NOT_FOUND:
                        SerialInputMessage = "Kein Werksdatensatz zu dieser Seriennummer";
                        break;
                    default:
                        SerialInputMessage = "";
                        KwlDataset.ExportDataStructure record = dataset.GetDatasetFromSerial(serial);
                        KLboxModel.OnFactoryDatasetUploadProgressChange = new EventHandler(this.FactorySettingsUploadProgressChange);
                        Task.Factory.StartNew(() =>
                        {
                            if (!KLboxModel.UploadFactorySettings(record, serial))
                                SerialInputMessage = "Werksdatensatz konnte nicht übertragen werden";
                        });
                        break;
                }
            }

        }

		/// <summary>
		/// Holds three strings read from a Win32_SerialPort entry and exposes them through
		/// read-only properties.
		/// </summary>
		private class USBDeviceInfo
		{
			//https://www.codeproject.com/KB/cs/enumusbports.aspx#MICROSOFT
			//https://msdn.microsoft.com/en-us/library/system.management.aspx
			public USBDeviceInfo(string deviceID, string pnpDeviceID, string description)
			{
				this.DeviceID = deviceID;
				this.PnpDeviceID = pnpDeviceID;
				this.Description = description;
			}
			public string DeviceID { get; private set; }
			public string PnpDeviceID { get; private set; }
			public string Description { get; private set; }
		}
    }
}
