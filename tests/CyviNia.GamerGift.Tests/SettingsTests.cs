/*
 * Tests the tool-ball preferences against the real current-user registry through the shared
 * ToolBallSettings.Default. xUnit builds a new instance for each test and disposes it afterwards,
 * and the constructor calls Dispose too, so each test starts and ends with the key deleted and
 * sees the defaults; passing false to DeleteSubKeyTree makes a missing key no error. The tests
 * rely on ToolBallSettings.KeyName naming this same key, since they write raw values with
 * Registry.SetValue and read them through the settings.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using CyviNia.GamerGift.Settings;
using Microsoft.Win32;
using Xunit;

namespace CyviNia.GamerGift.Tests
{
    /// <summary>
    /// Against the real registry (Mono's off Windows); each test removes the key it used.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        private const string SubKey = @"SOFTWARE\CyviNiaTechnology\GamerGift";
        private readonly IToolBallSettings _settings = ToolBallSettings.Default;

        public SettingsTests() => Dispose();

        public void Dispose() => Registry.CurrentUser.DeleteSubKeyTree(SubKey, false);

        [Fact]
        public void PreferencesHaveDefaultsAndReadBackWhatIsWritten()
        {
            Assert.Equal(-100, _settings.MenuBallPositionX);
            Assert.Equal(-100, _settings.MenuBallPositionY);
            Assert.Equal(1.0, _settings.MouseSensitivity);
            Assert.Equal(0, _settings.MouseZone);
            Assert.Equal(100.0, _settings.MenuBallOpacity);
            Assert.False(_settings.TutorialViewed);
            Assert.Equal(0L, _settings.TotalCleanGarbageSize);
            Assert.Equal("Resources/CyviNiaItemTransparentSmall.png", _settings.MenuBallImagePath);

            // Setting the Point writes both coordinates, which read back singly and as a Point;
            // the negative Y is kept.
            _settings.MenuBallPosition = new Point(640, -20);
            _settings.MouseSensitivity = 2.5;
            _settings.MouseZone = 3;
            _settings.MenuBallOpacity = 80.5;
            _settings.TutorialViewed = true;
            // Five billion exceeds the int range, so the stored total must round-trip as a 64-bit
            // value.
            _settings.TotalCleanGarbageSize = 5000000000L;
            _settings.MenuBallImagePath = "ball.png";

            Assert.Equal(640, _settings.MenuBallPositionX);
            Assert.Equal(-20, _settings.MenuBallPositionY);
            Assert.Equal(new Point(640, -20), _settings.MenuBallPosition);
            Assert.Equal(2.5, _settings.MouseSensitivity);
            Assert.Equal(3, _settings.MouseZone);
            Assert.Equal(80.5, _settings.MenuBallOpacity);
            Assert.True(_settings.TutorialViewed);
            Assert.Equal(5000000000L, _settings.TotalCleanGarbageSize);
            Assert.Equal("ball.png", _settings.MenuBallImagePath);
        }

        [Fact]
        public void StoredTextThatDoesNotParseGivesTheDefault()
        {
            // Text that doesn't parse reads back as the default; 99999999999 is numeric but above
            // int.MaxValue, so the overflow also yields -100.
            Registry.SetValue(ToolBallSettings.KeyName, "MouseZone", "wide");
            Registry.SetValue(ToolBallSettings.KeyName, "MouseSensitivity", "fast");
            Registry.SetValue(ToolBallSettings.KeyName, "TutorialViewed", "maybe");
            Registry.SetValue(ToolBallSettings.KeyName, "MenuBallPositionX", "99999999999");

            Assert.Equal(0, _settings.MouseZone);
            Assert.Equal(1.0, _settings.MouseSensitivity);
            Assert.False(_settings.TutorialViewed);
            Assert.Equal(-100, _settings.MenuBallPositionX);
        }

        [Fact]
        public void LanguageKeepsEnglishOrChineseAndReplacesAnythingElseByTheUiCulture()
        {
            var culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                _settings.Language = "zh-CN";
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                Assert.Equal("zh-CN", _settings.Language);

                // fr-FR is not kept: the first read replaces it with the zh-CN UI culture, and the
                // second read under en-US still gives zh-CN, so the replacement was written back.
                _settings.Language = "fr-FR";
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
                Assert.Equal("zh-CN", _settings.Language);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                Assert.Equal("zh-CN", _settings.Language);

                // With the key deleted and a UI culture that is neither language, the value falls
                // back to en-US and is stored.
                Dispose();
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                Assert.Equal("en-US", _settings.Language);
                Assert.Equal("en-US", Registry.GetValue(ToolBallSettings.KeyName, "Language", null));
            }
            finally
            {
                // Restores the thread's UI culture so later tests on this thread are unaffected.
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }
    }
}
