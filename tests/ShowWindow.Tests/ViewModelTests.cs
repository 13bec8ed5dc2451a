/*
 * Checks CommandViewModel's tooltip handling and the null checks in the view model constructors.
 */
using System;
using System.Collections.Generic;
using Agilent.Brivivia.Wsl.UI;
using Xunit;

namespace ShowWindow.Tests
{
    public class ViewModelTests
    {
        /// <summary>
        /// A command that does nothing, shared by the tests, because only the view model's behavior
        /// is checked.
        /// </summary>
        private static readonly DelegateCommand<object> command = new DelegateCommand<object>(notUsed => { });

        [Fact]
        public void ToolTipTextIsNullWhenBlankAndNotifiesEachChange()
        {
            // A tooltip that is only whitespace is stored as null, even when given to the
            // constructor.
            var viewModel = new CommandViewModel("Open", " ", command);
            Assert.Null(viewModel.ToolTipText);

            var changed = new List<string>();
            viewModel.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            viewModel.ToolTipText = "Opens a file";
            // Setting the same text again raises no notification. Setting the tab then stores
            // null, which is a change, so there are two notifications in all.
            viewModel.ToolTipText = "Opens a file";
            viewModel.ToolTipText = "\t";

            Assert.Null(viewModel.ToolTipText);
            Assert.Equal(new[] { "ToolTipText", "ToolTipText" }, changed);
        }

        [Fact]
        public void NullArgumentsThrow()
        {
            // The second argument names the constructor parameter that the exception must report.
            Assert.Throws<ArgumentNullException>("displayName", () => new CommandViewModel(null, command));
            Assert.Throws<ArgumentNullException>("command", () => new CommandViewModel("Open", null));
            Assert.Throws<ArgumentNullException>("navigateUri", () => new HyperlinkCommandViewModel("Home", null));
        }
    }
}
