/*
 * Declares the read-write properties an implementation must expose: language, menu ball image,
 * opacity and position, mouse sensitivity and zone, a total size, and a tutorial flag.
 */
using System.Drawing;

namespace CyviNia.GamerGift.Settings
{
    public interface IToolBallSettings
    {
        string Language { get; set; }

        string MenuBallImagePath { get; set; }

        double MenuBallOpacity { get; set; }

        /// <summary>
        /// The interface does not link this Point to MenuBallPositionX and MenuBallPositionY, so
        /// keeping them consistent is left to each implementation.
        /// </summary>
        Point MenuBallPosition { get; set; }

        int MenuBallPositionX { get; set; }

        int MenuBallPositionY { get; set; }

        double MouseSensitivity { get; set; }

        int MouseZone { get; set; }

        long TotalCleanGarbageSize { get; set; }

        bool TutorialViewed { get; set; }
    }
}
