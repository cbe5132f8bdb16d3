using Xunit;

// WinForms and the shared ExtencibilityManager state want one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
