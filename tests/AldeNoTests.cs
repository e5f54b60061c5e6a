using System;
using System.IO;
using Sylarel;
using Xunit;

namespace Tests
{
    public class AldeNoTests
    {
        [Fact]
        public void LogAppendsCategoryAndMessageBesideTheAssembly()
        {
            // AldeNo drops the first six characters of the CodeBase folder; under Mono that leaves
            // a path that resolves against the current directory, so start from "/".
            Environment.CurrentDirectory = "/";
            string logFile = Path.Combine(Path.GetDirectoryName(new Uri(typeof(AldeNo).Assembly.CodeBase).LocalPath), "log.txt");
            File.Delete(logFile);

            AldeNo.Log("Test", "entry written");

            string text = File.ReadAllText(logFile);
            Assert.Contains("Category = Test // ", text);
            Assert.Contains("Message  = entry written", text);
        }
    }
}
