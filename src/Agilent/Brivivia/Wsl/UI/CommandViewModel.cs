using System;
using System.Diagnostics;
using System.Windows.Input;

namespace Agilent.Brivivia.Wsl.UI
{
    /// <summary>
    /// Provides a simple model for user using Commands in the UI.
    /// </summary>
    [DebuggerDisplay("CommandViewModel: DisplayName='{this.DisplayName}'")]
    public class CommandViewModel : ViewModelBase
    {
        string _toolTipText;

        /// <summary>
        /// Initializes a new instance of the CommandViewModel class.
        /// </summary>
        public CommandViewModel(string displayName, ICommand command)
            : this(displayName, null, command)
        {
            // The chained constructor has already validated and assigned by this point, so a null
            // argument throws there first.
            ValidateConstructorArguments(displayName, command);
        }

        /// <summary>
        /// Initializes a new instance of the CommandViewModel class that has a tootip.
        /// </summary>
        public CommandViewModel(string displayName, string toolTip, ICommand command)
        {
            // Throws before any property is set, so a rejected instance never raises property
            // change notifications.
            ValidateConstructorArguments(displayName, command);

            this.DisplayName = displayName;
            // A blank or whitespace tooltip is stored as null, so " " shows no tooltip. The setter
            // applies the same rule.
            this.ToolTipText = string.IsNullOrWhiteSpace(toolTip) ? null : toolTip;
            this.Command = command;
        }

        static void ValidateConstructorArguments(string displayName, ICommand command)
        {
            if (displayName == null)
                throw new ArgumentNullException("displayName");

            if (command == null)
                throw new ArgumentNullException("command");
        }


        /// <summary>
        /// Gets the user command to execute when the user interacts with this ViewModel.
        /// </summary>
        public ICommand Command { get; private set; }

        public string ToolTipText
        {
            get { return _toolTipText; }
            // The normalizing lambda runs before the value is stored, so a tooltip set later to ""
            // also becomes null.
            set { SetProperty(ref _toolTipText, value, val => string.IsNullOrWhiteSpace(val) ? null : val, () => this.ToolTipText); }
        }
    }
}
