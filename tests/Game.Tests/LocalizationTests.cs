/*
 * Checks language choice and key lookup on the shared game. A temporary localization row is
 * appended and the data reloaded. The saved cur_lan preference is then set, and later deleted,
 * before each InitNecessaryData call, and FormatString is read in the language that results. The
 * finally block removes the appended last row and reloads, so later tests in the collection see
 * the original table even when an assert fails.
 */
using System.Collections.Generic;
using IxdeZo;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class LocalizationTests
    {
        public LocalizationTests(GameFixture game)
        {
        }

        [Fact]
        public void ASavedLanguageWinsAndAnUnknownKeyShowsItself()
        {
            var helper = Singleton<LocalizationHelper>.Instance;
            var rows = MonoSingleton<LocalData>.Instance.LocalizationCSData;
            rows.Add(new LocalizationData { Key = "TEST_KEY_1", English = "in English", Russian = "in Russian" });
            try
            {
                // Reloads the localization data so the appended TEST_KEY_1 row can be looked up.
                helper.InitLocalData();

                PlayerPrefs.SetString("cur_lan", "Russian");
                helper.InitNecessaryData();
                Assert.Equal(Language.Russian, helper.CurLanguage);
                Assert.Equal("in Russian", LocalizationHelper.FormatString("TEST_KEY_1"));

                PlayerPrefs.DeleteKey("cur_lan");
                helper.InitNecessaryData();
                Assert.Equal(Language.English, helper.CurLanguage);
                Assert.Equal("in English", LocalizationHelper.FormatString("TEST_KEY_1"));

                Assert.Equal("NO_SUCH_KEY", LocalizationHelper.FormatString("NO_SUCH_KEY"));
            }
            finally
            {
                rows.RemoveAt(rows.Count - 1);
                helper.InitLocalData();
            }
        }
    }
}
