/*
 * Turns one question table row into the text that the adventure's question grid shows. The
 * question and its three answers are localized with LocalizationHelper.FormatString.
 */
namespace IxdeZo.Data
{
    /// <summary>
    /// A question of the adventure's question grid, as QuestionPopup shows it.
    /// </summary>
    public class AdvQuestionInfo
    {
        public string Question;
        public string Answer_A;
        public string Answer_B;
        public string Answer_C;
        public string RightAnswer;

        public AdvQuestionInfo(AdvQuestionData data)
        {
            Question = LocalizationHelper.FormatString(data.Question);
            Answer_A = LocalizationHelper.FormatString(data.Answer_A);
            Answer_B = LocalizationHelper.FormatString(data.Answer_B);
            Answer_C = LocalizationHelper.FormatString(data.Answer_C);
            // The answer letter is kept unlocalized, so CheckQuestionReward can compare the chosen
            // letter with it directly.
            RightAnswer = data.RightAnswer;
        }
    }
}
