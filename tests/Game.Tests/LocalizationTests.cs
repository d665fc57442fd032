using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LocalizationTests : GameTest
    {
        // With no language chosen the game is in English (GameLost then shows its own English texts), and a key
        // without a text shows as the key, which the callers' string.Format patterns take without a value.
        [Fact]
        public void No_language_chosen_is_english_and_a_key_without_text_shows_as_itself()
        {
            Assert.Equal("EN", LocalizationText.GetLanguage());
            Assert.Equal("DailyGoalType3", string.Format(LocalizationText.GetText("DailyGoalType3"), 20));
        }
    }
}
