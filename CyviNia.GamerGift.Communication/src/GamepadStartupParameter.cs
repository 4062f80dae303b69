/*
 * Carries a loader process id and a game id to another process as command-line arguments.
 * ToCommandLineParameter writes them separated by a space, process id first, and
 * FromCommandLineParameter reads them back in that same order.
 */
namespace CyviNia.GamerGift.Communication
{
    using System;

    public class GamepadStartupParameter
    {
        #region  字段/属性

        public int GameId { get; set; }

        public int LoaderProcessId { get; set; }

        #endregion

        #region I M P L E M E N T A T I O N

        public static GamepadStartupParameter FromCommandLineParameter(string[] args)
        {
            // If either argument is missing or not numeric, the exception is caught and null is
            // returned rather than a partial object, so callers must check for null.
            try
            {
                return new GamepadStartupParameter
                {
                    LoaderProcessId = Convert.ToInt32(args[0]),
                    GameId = Convert.ToInt32(args[1])
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        public string ToCommandLineParameter() => string.Join(" ", new[] {LoaderProcessId.ToString(), GameId.ToString()});

        #endregion
    }
}
