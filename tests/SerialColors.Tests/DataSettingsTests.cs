/*
 * Tests that save steps through one DataSettings and then read them through a new instance, so
 * each check sees what was stored and not in-memory state.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace SerialColors.Data
{
    public class DataSettingsTests
    {
        /// <summary>
        /// The color 1099511627775 is above the uint range and From is negative, so saving and
        /// reading must keep full ulong and signed int values.
        /// </summary>
        private static readonly List<Step> ThreeSteps = new List<Step>
        {
            new Step { From = -5, To = 10, Color = 4294901760 },
            new Step { From = 11, To = 20, Color = 1099511627775 },
            new Step { From = 21, To = 30, Color = 255 },
        };

        private static string Text(List<Step> steps)
        {
            // Example: the first two steps give "-5,10,4294901760 11,20,1099511627775".
            return string.Join(" ", steps.Select(s => s.From + "," + s.To + "," + s.Color));
        }

        [Fact]
        public void SavedStepsAreReadBackFromTheFile()
        {
            new DataSettings().SaveSteps(ThreeSteps);

            Assert.Equal("-5,10,4294901760 11,20,1099511627775 21,30,255", Text(new DataSettings().GetAllSteps()));
        }

        [Fact]
        public void SavingFewerStepsReplacesTheStoredOnes()
        {
            var settings = new DataSettings();
            settings.SaveSteps(ThreeSteps);

            settings.SaveSteps(new List<Step> { new Step { From = 1, To = 2, Color = 3 } });

            Assert.Equal("1,2,3", Text(new DataSettings().GetAllSteps()));
            // The saving instance must also drop its old steps, so GetStep(2) returns null after
            // the replacement.
            Assert.Null(settings.GetStep(2));
        }

        [Fact]
        public void RemovedStepsAreGone()
        {
            var settings = new DataSettings();
            settings.SaveSteps(ThreeSteps);

            // Removing one of three steps must leave two.
            settings.RemoveStep(3);
            Assert.Equal(2, new DataSettings().GetAllSteps().Count);

            settings.RemoveAllSteps();
            Assert.Empty(new DataSettings().GetAllSteps());
        }
    }
}
