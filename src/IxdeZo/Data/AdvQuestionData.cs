namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the adventure question table: the question, three answers and the right one
    /// ("A", "B" or "C").
    /// </summary>
    [System.Serializable]
    public class AdvQuestionData
    {
        public int ID;
        public string Question;
        public string Answer_A;
        public string Answer_B;
        public string Answer_C;
        public string RightAnswer;
    }
}
