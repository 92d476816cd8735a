using Xunit;

// The tests share Settings.Default and the Windows Forms message loop, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
