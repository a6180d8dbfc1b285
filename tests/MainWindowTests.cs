using System.Collections;
using System.IO;
using System.Linq;
using System.Resources;
using Xunit;

namespace CleanCenterMaster.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartupUriViewIsCompiledIntoResources()
        {
            using (Stream stream = typeof(EX_Task).Assembly.GetManifestResourceStream("CleanCenterMaster.g.resources"))
            using (var reader = new ResourceReader(stream))
                Assert.Contains(reader.Cast<DictionaryEntry>(), entry => (string)entry.Key == "mainwindow.baml");
        }
    }
}
