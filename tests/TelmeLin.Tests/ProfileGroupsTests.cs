using System.Linq;
using LorleVia.Controls;
using Xunit;

namespace TelmeLin.Tests
{
    // WPF-free part of LorleVia.Controls: the profile tree that the profile combo box searches.
    public class ProfileGroupsTests
    {
        [Fact]
        public void ProfileTreeLeavesTakeTheirFormatIconAndQualityCaption()
        {
            // The breadth-first walk that HierarchicalComboBox.Search runs over its ItemsSource.
            var leaf = ConversionProfileGroups.Groups.Flatten(g => g.Groups)
                .First(g => g.Identity == "VideoOptionAVIHD1080");

            Assert.Equal(ProfileGroupIcons.Avi, leaf.Icon);
            Assert.Equal("VideoOptionAVI", leaf.Parent.CaptionId);
            // A CaptionId with no text in the application's resources is shown as it stands.
            Assert.Equal("1080p / FHD", leaf.Caption);
        }
    }
}
