/*
 * Checks the command helpers. DelegateCommand runs its execute and can-execute delegates, raises
 * CanExecuteChanged with itself as sender, and rejects being built with neither delegate.
 * ActiveAwareDelegateCommand raises IsActiveChanged only on a real change. CommandVisualInfo's
 * fluent calls all fill one object.
 */
using System;
using PowerSuite.ApplicationBase.Interface.Commands;
using PowerSuite.ApplicationBase.Module.Commands;
using Xunit;

namespace PowerSuite.ApplicationBase.Module.Tests
{
    public class CommandTests
    {
        [Fact]
        public void CommandRunsItsDelegatesAndVisualInfoChainFillsOneObject()
        {
            string executed = null;
            // The predicate accepts only "go". Execute does not consult it: "run" fails the
            // predicate yet still reaches the execute delegate.
            DelegateCommand<string> delegateCommand = new DelegateCommand<string>(p => executed = p, p => p == "go");
            ICommand command = delegateCommand;
            object sender = null;
            command.CanExecuteChanged += (s, e) => sender = s;

            Assert.True(command.CanExecute("go"));
            Assert.False(command.CanExecute("stop"));
            command.Execute("run");
            Assert.Equal("run", executed);
            delegateCommand.RaiseCanExecuteChanged();
            Assert.Same(command, sender);

            CommandVisualInfo info = CommandVisualInfo.WithSite("FileMenu");
            // Assert.Same shows that each call in the chain returns the same instance, so the
            // chain fills one object rather than making copies.
            Assert.Same(info, info.WithText("Open").WithTooltip("Opens a project").BindTo("OpenProject"));
            Assert.Equal(new[] { "FileMenu", "Open", "Opens a project", "OpenProject" },
                new[] { info.SiteName, info.Text, info.Tooltip, info.EventName });
        }

        [Fact]
        public void MissingDelegates()
        {
            ArgumentNullException error = Assert.Throws<ArgumentNullException>(() => new DelegateCommand<string>(null, null));
            Assert.StartsWith("One or both of the delegates was not set.", error.Message);

            Assert.True(((ICommand)new DelegateCommand<string>(p => { })).CanExecute(null));

            string asked = null;
            ICommand predicateOnly = new DelegateCommand<string>(null, p => { asked = p; return false; });
            // With no execute delegate, Execute does nothing and skips the predicate too, so asked
            // stays null until CanExecute passes "y".
            predicateOnly.Execute("x");
            Assert.Null(asked);
            Assert.False(predicateOnly.CanExecute("y"));
            Assert.Equal("y", asked);
        }

        [Fact]
        public void IsActiveChangedIsRaisedOnlyOnAnActualChange()
        {
            ActiveAwareDelegateCommand<string> command = new ActiveAwareDelegateCommand<string>(p => { });
            int raised = 0;
            command.IsActiveChanged += (s, e) => raised++;

            // A new command starts inactive, so setting false raises nothing. The repeated true
            // raises nothing either, which gives counts of 1 and then 2.
            command.IsActive = false;
            Assert.Equal(0, raised);
            command.IsActive = true;
            command.IsActive = true;
            Assert.Equal(1, raised);
            command.IsActive = false;
            Assert.Equal(2, raised);
            Assert.False(command.IsActive);
        }
    }
}
