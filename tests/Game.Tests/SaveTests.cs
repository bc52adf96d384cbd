/*
 * Writes several GameSave values and calls Save, then restarts the game on the same data folder
 * with run.Start. It checks that each value reads back unchanged.
 */
using Xunit;

namespace Game.Tests
{
    public class SaveTests
    {
        [Fact]
        public void GameSaveValuesComeBackAfterANewStartOnTheSameData()
        {
            using (var run = new GameRun())
            {
                // The many significant digits check that the double comes back exactly, since
                // Assert.Equal on doubles uses no tolerance here.
                GameSave.MainCurrency = 123456789012.34567;
                GameSave.GeneralTutorial = 7;
                GameSave.IsValidBirthday = true;
                GameSave.PlayerBirthday = "1999-12-31";
                GameSave.Save();

                // Start reopens the game on the data just saved.
                run.Start();
                Assert.Equal(123456789012.34567, GameSave.MainCurrency);
                Assert.Equal(7, GameSave.GeneralTutorial);
                Assert.True(GameSave.IsValidBirthday);
                Assert.Equal("1999-12-31", GameSave.PlayerBirthday);
            }
        }
    }
}
