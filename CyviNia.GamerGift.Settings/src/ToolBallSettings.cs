/*
 * Stores the menu ball's user settings as named values under one per-user registry key, through
 * the protected GetValue and SetValue helpers. Each property getter reads the registry on every
 * access and falls back to a default when the value is missing or can't be converted. Each setter
 * writes straight through. The Language getter also writes back the language it picks when the
 * stored one isn't recognised. A shared Default instance is created once in the static
 * constructor.
 */
using CyviNia.GamerGift.Properties;
using Microsoft.Win32;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace CyviNia.GamerGift.Settings
{
    public class ToolBallSettings : IToolBallSettings
    {
        public static readonly IToolBallSettings Default;
        public const string KeyName = "HKEY_CURRENT_USER\\SOFTWARE\\CyviNiaTechnology\\GamerGift";

        static ToolBallSettings()
        {
            Default = new ToolBallSettings();
        }

        public string Language
        {
            get
            {
                // Only "en-US" and "zh-CN" are accepted. Any other stored text, or null when the
                // value is missing, falls through to the UI culture, and the choice is saved so
                // later reads find it. For example, stored "fr-FR" under a "zh-CN" UI culture
                // writes and returns "zh-CN".
                string languageStr = GetValue<string>(nameof(Language));
                if (languageStr == "en-US" || languageStr == "zh-CN")
                    return languageStr;

                if (CultureInfo.CurrentUICulture.Name == "zh-CN") 
                {
                    Language = "zh-CN";
                    return "zh-CN";
                }


                Language = "en-US";
                return "en-US";

            }
            set => SetValue(nameof(Language), value);
        }

        public string MenuBallImagePath { get => GetValue<string>(nameof(MenuBallImagePath), Resources.CyviNiaItemTransparentSmall); set => SetValue(nameof(MenuBallImagePath), value); }
        public double MenuBallOpacity { get => GetValue<double>(nameof(MenuBallOpacity), 100d); set => SetValue(nameof(MenuBallOpacity), value); }
        /// <summary>
        /// The position is kept as two separate int values because GetValue rejects Point. The
        /// setter writes X and then Y as two registry writes.
        /// </summary>
        public Point MenuBallPosition { get => new Point(MenuBallPositionX, MenuBallPositionY); set { MenuBallPositionX = value.X; MenuBallPositionY = value.Y; } }

        public int MenuBallPositionX { get => GetValue<int>(nameof(MenuBallPositionX), -100); set => SetValue(nameof(MenuBallPositionX), value); }
        public int MenuBallPositionY { get => GetValue<int>(nameof(MenuBallPositionY), -100); set => SetValue(nameof(MenuBallPositionY), value); }
        public double MouseSensitivity { get => GetValue<double>(nameof(MouseSensitivity), 1.0); set => SetValue(nameof(MouseSensitivity), value); }
        public int MouseZone { get => GetValue<int>(nameof(MouseZone), 0); set => SetValue(nameof(MouseZone), value); }
        public long TotalCleanGarbageSize { get => GetValue<long>(nameof(TotalCleanGarbageSize), 0); set => SetValue(nameof(TotalCleanGarbageSize), value); }
        public bool TutorialViewed { get => GetValue<bool>(nameof(TutorialViewed), false); set => SetValue(nameof(TutorialViewed), value); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual T GetValue<T>(string name, T defaultValue = default(T))
        {
            // Point is refused before any registry read, with an exception rather than the default
            // value.
            if (typeof(T) == typeof(Point))
                throw new System.NotSupportedException();

            T value = defaultValue;
            try
            {
                // The registry returns an object typed by the stored kind, and ChangeType converts
                // it using the current culture; for example, stored text "0.5" becomes double 0.5.
                // The three caught exceptions leave value at defaultValue, and any other
                // exception, such as InvalidCastException, propagates.
                value = (T)System.Convert.ChangeType(GetValue(name, (object)defaultValue), typeof(T));
            }
            catch (System.InvalidOperationException)
            {
                // Just ignore the error, as it's probably because of an unknown value type, and will return the default value
            }
            catch (System.FormatException)
            {
                // Just ignore the error, as it's probably because of an unknown value type, and will return the default value
            }
            catch (System.OverflowException)
            {
            }

            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual object GetValue(string name, object defaultValue = null)
        {
            if (defaultValue is Point)
            {
                throw new System.NotSupportedException();
            }

            // Registry.GetValue returns null when the key itself doesn't exist, so the ?? supplies
            // the default in that case too.
            object value = Registry.GetValue(KeyName, name, defaultValue);
            return value ?? defaultValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void SetValue(string name, object value)
        {
            // Registry.SetValue creates the key if needed and infers the kind: int becomes a
            // DWORD, while double, long and bool are stored as their ToString text, which
            // GetValue<T> converts back.
            Registry.SetValue(KeyName, name, value);
        }
    }
}
