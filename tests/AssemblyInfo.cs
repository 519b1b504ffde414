// The pages share the one UI thread that Windows Forms runs on under Mono.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
