using Xunit;

// The emulators' forms share one display and the drivers share Settings.Example.xml, so tests run
// one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
