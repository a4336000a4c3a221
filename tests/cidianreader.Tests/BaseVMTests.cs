/*
 * Checks that NotifyPropertyChanged, given a lambda selecting a property, raises PropertyChanged
 * with the view model as sender and that property's name.
 */
using System.ComponentModel;
using cidianreader.ViewModels;
using Xunit;

namespace cidianreader.Tests
{
    public class BaseVMTests
    {
        [Fact]
        public void NotifyPropertyChangedRaisesThePropertyNameOfTheLambda()
        {
            var vm = new EntryVM();
            object sender = null;
            PropertyChangedEventArgs args = null;
            // Captures the sender and arguments so the assertions can inspect them after the call.
            vm.PropertyChanged += (s, e) => { sender = s; args = e; };

            vm.NotifyPropertyChanged(() => vm.Entry);

            Assert.Same(vm, sender);
            Assert.Equal("Entry", args.PropertyName);
        }
    }
}
