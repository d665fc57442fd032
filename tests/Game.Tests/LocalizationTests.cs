using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LocalizationTests : GameTest
    {
        // With no language chosen the game is in English (GameLost then shows its own English texts); a text takes
        // the value its caller formats in, and a key without a text shows as the key.
        [Fact]
        public void No_language_chosen_is_english_and_a_key_without_text_shows_as_itself()
        {
            Assert.Equal("EN", LocalizationText.GetLanguage());
            // DailyGoalType22 holds a format slot, filled here with 20.
            Assert.Equal("Serve 20 customers", string.Format(LocalizationText.GetText("DailyGoalType22"), 20));
            Assert.Equal("DailyGoalType60", LocalizationText.GetText("DailyGoalType60"));
        }
    }
}
