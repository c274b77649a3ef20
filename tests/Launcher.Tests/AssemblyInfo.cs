using Xunit;

// ProgressReporter writes to the console, which one test redirects.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
