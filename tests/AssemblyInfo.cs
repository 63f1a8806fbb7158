// Xamarin.Forms keeps its state in statics (Application.Current, Device, MessagingCenter): tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
