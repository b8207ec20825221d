// COMdbLib keeps process-wide state (master client, converter cache, opened databases): the tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
