using System;
using System.IO;
using System.Xml.Serialization;
using RalveVo;
using TelmeLin.Stubs;
using VD.Core;
using Xunit;

namespace TelmeLin.Tests
{
    public class BroadcastTests
    {
        [Fact]
        public void OnlyTheMessageForThisUserIsShownAndOnlyOnce()
        {
            using (var home = new MonoHome())
            {
                var root = Path.Combine(home.Home, "server");
                Directory.CreateDirectory(root);
                File.WriteAllText(Path.Combine(root, "ip"), "203.0.113.7");
                File.WriteAllText(Path.Combine(root, "country"), "US");
                var messages = new SerializableList<Broadcast>
                {
                    new Broadcast { Id = "elsewhere", Countries = "de,fr", Urgent = true },
                    new Broadcast { Id = "expired", Stop = DateTime.Now.AddDays(-1), Urgent = true },
                    new Broadcast { Id = "before-1.0", Major = "1.0-", Urgent = true },
                    new Broadcast { Id = "everyone", Start = DateTime.Now.AddDays(-1), Stop = DateTime.Now.AddDays(1) },
                };
                using (var file = File.Create(Path.Combine(root, "broadcasts.xml")))
                    new XmlSerializer(messages.GetType()).Serialize(file, messages);

                using (var server = new OfferServer(root))
                {
                    var shown = Path.Combine(home.Home, "shown.txt");
                    Assert.Equal(0, home.Run("BroadcastProbe.exe", server.Url, shown));
                    Assert.Equal(new[] { "everyone" }, File.ReadAllLines(shown));
                }
            }
        }
    }
}
