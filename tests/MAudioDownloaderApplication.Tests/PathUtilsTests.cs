/*
 * Checks GetSongPath for each of the three layouts: artist and album folders, album folder only,
 * or the root itself. Slashes are dropped from every name and .mp3 is added, under a
 * backslash-separated root.
 */
using Xunit;

namespace MAudioDownloaderApplication.Tests
{
    public class PathUtilsTests
    {
        [Fact]
        public void SongPathFollowsLayoutAndDropsInvalidChars()
        {
            Song MySong = new Song("AC/DC", "Back/Black", "Hells/Bells", "");

            Assert.Equal("D:\\Music\\ACDC\\BackBlack\\HellsBells.mp3", PathUtils.GetSongPath("D:\\Music", PathUtils.PathTypes.FolderArtistAlbum, MySong));
            Assert.Equal("D:\\Music\\BackBlack\\HellsBells.mp3", PathUtils.GetSongPath("D:\\Music", PathUtils.PathTypes.FolderAlbum, MySong));
            Assert.Equal("D:\\Music\\HellsBells.mp3", PathUtils.GetSongPath("D:\\Music", PathUtils.PathTypes.Folder, MySong));
        }
    }
}
