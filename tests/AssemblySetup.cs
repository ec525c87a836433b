using Xunit;

// Tests swap Console streams, serial ports and stored settings, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
