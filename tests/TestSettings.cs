using Xunit;

// The tests share one MariaDB, one web server and one SMTP stand-in: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
