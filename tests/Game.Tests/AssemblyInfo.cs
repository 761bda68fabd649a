using Xunit;

// The game keeps its state in statics (singletons, StorageStruct.my, Net): one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
