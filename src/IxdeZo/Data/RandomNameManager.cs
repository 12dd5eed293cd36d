/*
 * Builds random display names from word tables and screens player-entered names. InitLocalData
 * first sorts every RandomNameData row into one of five tables by its Type, then loads a
 * comma-separated forbidden-word list from an asset bundle; both must finish before any generator
 * or check runs. Each generator picks entries by drawing a key from 1 to the table's Count, so
 * every table it uses must be keyed 1..Count with no gaps. GenerateARandomName uses only the
 * western mode, while the other modes mix tables in fixed patterns. The two checks report
 * forbidden words and disallowed symbols, and CopeWithForbiddenWord masks the words instead.
 */
using IxdeZo.AB;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace IxdeZo.Data
{
    [XLua.Hotfix]
    [XLua.LuaCallCSharp]
    public class RandomNameManager : Singleton<RandomNameManager>
    {
        public Dictionary<int, string> WesternPart; //西方人（外国人）
        public Dictionary<int, string> EasternMalePart; //东方人男性姓名
        public Dictionary<int, string> EasternFemalePart;//东方人女性姓名
        //EngNPart 英文名词，EngAPart 英文修饰词
        public Dictionary<int, string> EngNPart;
        public Dictionary<int, string> EngAPart;
        /// <summary>
        /// Replaced as a whole by InitializeAllForbiddenStrings; its entries are matched as
        /// ordinal, case-sensitive substrings.
        /// </summary>
        public List<string> ForbiddenString;
        private int lastGenerateMode;

        /// <summary>
        /// The tables start empty, so no generator can produce a name until InitLocalData has
        /// filled them.
        /// </summary>
        public RandomNameManager()
        {
            WesternPart = new Dictionary<int, string>();
            EasternMalePart = new Dictionary<int, string>();
            EasternFemalePart = new Dictionary<int, string>();
            EngNPart = new Dictionary<int, string>();
            EngAPart = new Dictionary<int, string>();
            ForbiddenString = new List<string>();
        }

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            InitializeAllRandomNameInfo();
            InitializeAllForbiddenStrings();
        }

        private void InitializeAllRandomNameInfo()
        {
            string name;
            var index = 0;
            var allRandomNameData = MonoSingleton<LocalData>.Instance.RandomNameDataList;
            // Rows are bucketed by Type: 1 western, 2 eastern male, 3 eastern female, 4 EngAPart,
            // 5 EngNPart, while 0 and any other value are dropped. Add throws on an ID repeated
            // within one table, so a second run over the same rows throws.
            foreach (var data in allRandomNameData)
            {
                name = data.Name;
                switch (data.Type)
                {
                    case 1:
                        WesternPart.Add(data.ID, name);
                        break;
                    case 2:
                        EasternMalePart.Add(data.ID, name);
                        break;
                    case 3:
                        EasternFemalePart.Add(data.ID, name);
                        break;
                    case 4:
                        EngAPart.Add(data.ID, name);
                        break;
                    case 5:
                        EngNPart.Add(data.ID, name);
                        break;
                    case 0:
                        break;
                    default:
                        break;
                }
            }
        }

        private void InitializeAllForbiddenStrings()
        {
            var text = Singleton<AssetBundleManager>.Instance.AssetBundleData.LoadAsset<TextAsset>("ForbiddenNamesInfo");
            // Split keeps each piece exactly as written, with no trimming, so spaces or line
            // breaks beside the commas become part of the word and must then appear in a name for
            // it to match.
            var allstrings = text.text.Split(',');
            ForbiddenString = allstrings.ToList();
        }

        /// <summary>
        /// 随机生成名字
        /// </summary>
        /// <returns></returns>
        public string GenerateARandomName()
        {
            // Always the western mode; the other generators are reached only when called directly.
            return GenerateInMode0();
        }
        /// <summary>
        /// 西方人，随机组合西方姓名
        /// </summary>
        /// <returns></returns>
        public string GenerateInMode0()
        {
            string firstName = string.Empty;
            string lastName = string.Empty;
            // Unity's integer Random.Range excludes the upper bound, so with 40 western entries
            // this draws 1 through 40. The two draws are independent and can pick the same entry,
            // which doubles the word. An empty table makes Range(1, 1) return 1, and the lookup
            // then throws.
            int free = Random.Range(1, WesternPart.Count + 1);
            int free2 = Random.Range(1, WesternPart.Count + 1);
            firstName = WesternPart[free];
            lastName = WesternPart[free2];
            return firstName + lastName;
        }
        /// <summary>
        /// 依照东方,组合姓名
        /// </summary>
        /// <returns></returns>
        public string GenerateInMode1()
        {
            // 0 pairs a western part with an eastern male part, and 1 pairs it with an eastern
            // female part.
            var generateMode = Random.Range(0, 2);
            string firstName = string.Empty;
            string lastName = string.Empty;
            switch (generateMode)
            {
                case 0:
                    {
                        int free = Random.Range(1, WesternPart.Count + 1);
                        int free2 = Random.Range(1, EasternMalePart.Count + 1);
                        firstName = WesternPart[free];
                        lastName = EasternMalePart[free2];
                        break;
                    }
                case 1:
                    {
                        int free = Random.Range(1, WesternPart.Count + 1);
                        int free2 = Random.Range(1, EasternFemalePart.Count + 1);
                        firstName = WesternPart[free];
                        lastName = EasternFemalePart[free2];
                        break;
                    }
            }
            // Four equally likely outcomes: 0 gives first then last, 1 reverses them, and 2 or 3
            // join them with a middle dot, so the dotted form comes up half the time.
            var reverseName = Random.Range(0, 4);
            if (reverseName == 0)
                return firstName + lastName;
            else if (reverseName == 1)
                return lastName + firstName;
            else if (reverseName == 2 || reverseName == 3)
                return firstName + "·" + lastName;
            return LocalizationHelper.FormatString("LOCAL_TEXT_CS_685");
        }

        /// <summary>
        /// 东方男性——组合姓名
        /// </summary>
        /// <returns></returns>
        public string GenerateInMode2()
        {
            // Both halves come from the same male table and may be the same entry.
            int free = Random.Range(1, EasternMalePart.Count + 1);
            int free2 = Random.Range(1, EasternMalePart.Count + 1);
            string firstName = EasternMalePart[free];
            string lastName = EasternMalePart[free2];
            return firstName + lastName;
        }
        /// <summary>
        /// 东方女性 —— 组合姓名
        /// </summary>
        /// <returns></returns>
        public string GenerateInMode3()
        {
            // Both halves come from the same female table and may be the same entry.
            int free = Random.Range(1, EasternFemalePart.Count + 1);
            int free2 = Random.Range(1, EasternFemalePart.Count + 1);
            string firstName = EasternFemalePart[free];
            string lastName = EasternFemalePart[free2];
            return firstName + lastName;
        }
        /// <summary>
        /// 欧美画风 ———— 英文名词+英文修饰词——组合姓名
        /// </summary>
        /// <returns></returns>
        public string GenerateInMode4()
        {
            // Seven patterns, 0 through 6. The result is always lastName followed by firstName, so
            // the variable a part is stored in sets its place: case 0 gives an eastern female part
            // then an EngAPart word, case 1 the reverse, and cases 2 to 5 do the same with the
            // eastern male and western tables. Case 6 gives an EngAPart word then an EngNPart
            // word.
            var generateMode = Random.Range(0, 7);
            string firstName = string.Empty;
            string lastName = string.Empty;
            switch (generateMode)
            {
                case 0:
                    {
                        int free = Random.Range(1, EasternFemalePart.Count + 1);
                        int free2 = Random.Range(1, EngAPart.Count + 1);
                        lastName = EasternFemalePart[free];
                        firstName = EngAPart[free2];
                        break;
                    }
                case 1:
                    {
                        int free = Random.Range(1, EasternFemalePart.Count + 1);
                        int free2 = Random.Range(1, EngAPart.Count + 1);
                        firstName = EasternFemalePart[free];
                        lastName = EngAPart[free2];
                        break;
                    }
                case 2:
                    {
                        int free = Random.Range(1, EasternMalePart.Count + 1);
                        int free2 = Random.Range(1, EngAPart.Count + 1);
                        lastName = EasternMalePart[free];
                        firstName = EngAPart[free2];
                        break;
                    }
                case 3:
                    {
                        int free = Random.Range(1, EasternMalePart.Count + 1);
                        int free2 = Random.Range(1, EngAPart.Count + 1);
                        firstName = EasternMalePart[free];
                        lastName = EngAPart[free2];
                        break;
                    }
                case 4:
                    {
                        int free = Random.Range(1, WesternPart.Count + 1);
                        int free2 = Random.Range(1, EngAPart.Count + 1);
                        lastName = WesternPart[free];
                        firstName = EngAPart[free2];
                        break;
                    }
                case 5:
                    {
                        int free = Random.Range(1, WesternPart.Count + 1);
                        int free2 = Random.Range(1, EngAPart.Count + 1);
                        firstName = WesternPart[free];
                        lastName = EngAPart[free2];
                        break;
                    }
                case 6:
                    {
                        int free = Random.Range(1, EngNPart.Count + 1);
                        int free2 = Random.Range(1, EngAPart.Count + 1);
                        firstName = EngNPart[free];
                        lastName = EngAPart[free2];
                        break;
                    }
            }
            return lastName + firstName;
        }
        /// <summary>
        /// 二次元 —— 英文名词+英文修饰词——组合姓名
        /// </summary>
        /// <returns></returns>
        public string GenerateInMode5()
        {
            // Cases 0 to 5 follow GenerateInMode4 with EngNPart in place of EngAPart; case 6 gives
            // an EngNPart word followed by an EngAPart word.
            var generateMode = Random.Range(0, 7);
            string firstName = string.Empty;
            string lastName = string.Empty;
            switch (generateMode)
            {
                case 0:
                    {
                        int free = Random.Range(1, EasternFemalePart.Count + 1);
                        int free2 = Random.Range(1, EngNPart.Count + 1);
                        lastName = EasternFemalePart[free];
                        firstName = EngNPart[free2];
                        break;
                    }
                case 1:
                    {
                        int free = Random.Range(1, EasternFemalePart.Count + 1);
                        int free2 = Random.Range(1, EngNPart.Count + 1);
                        firstName = EasternFemalePart[free];
                        lastName = EngNPart[free2];
                        break;
                    }
                case 2:
                    {
                        int free = Random.Range(1, EasternMalePart.Count + 1);
                        int free2 = Random.Range(1, EngNPart.Count + 1);
                        lastName = EasternMalePart[free];
                        firstName = EngNPart[free2];
                        break;
                    }
                case 3:
                    {
                        int free = Random.Range(1, EasternMalePart.Count + 1);
                        int free2 = Random.Range(1, EngNPart.Count + 1);
                        firstName = EasternMalePart[free];
                        lastName = EngNPart[free2];
                        break;
                    }
                case 4:
                    {
                        int free = Random.Range(1, WesternPart.Count + 1);
                        int free2 = Random.Range(1, EngNPart.Count + 1);
                        lastName = WesternPart[free];
                        firstName = EngNPart[free2];
                        break;
                    }
                case 5:
                    {
                        int free = Random.Range(1, WesternPart.Count + 1);
                        int free2 = Random.Range(1, EngNPart.Count + 1);
                        firstName = WesternPart[free];
                        lastName = EngNPart[free2];
                        break;
                    }
                case 6:
                    {
                        int free = Random.Range(1, EngAPart.Count + 1);
                        int free2 = Random.Range(1, EngNPart.Count + 1);
                        firstName = EngAPart[free];
                        lastName = EngNPart[free2];
                        break;
                    }
            }
            return lastName + firstName;
        }

        /// <summary>
        /// 判断一些字符串，是否含有敏感词汇。
        /// </summary>
        /// <param name="s">S.</param>
        public bool IsNameContainForbiddenWord(string s)
        {
            // Every forbidden entry is checked without stopping at the first hit, and then the
            // symbol check runs; either one makes the result true. A listed word inside a longer
            // name counts, a spelling in different case does not, and a null name throws.
            bool result = false;
            for (int i = 0; i < ForbiddenString.Count; i++)
            {
                if (s.Contains(ForbiddenString[i]))
                    result = true;
            }
            if (IsNameContainBlankOrSomeOhterSymbol(s))
                result = true;
            return result;
        }
        /// <summary>
        /// 是否字符串中含有空格，“,”，“，”，“[]”；
        /// </summary>
        /// <param name="s">S.</param>
        public bool IsNameContainBlankOrSomeOhterSymbol(string s)
        {
            // Flags a space or any of ! % & # @ ( ) , [ ]. Only these ASCII characters are tested,
            // so full-width forms such as the full-width comma pass.
            bool result = false;
            if (s.Contains(" "))
                result = true;
            else if (s.Contains("!"))
                result = true;
            else if (s.Contains("%"))
                result = true;
            else if (s.Contains("&"))
                result = true;
            else if (s.Contains("#"))
                result = true;
            else if (s.Contains("@"))
                result = true;
            else if (s.Contains("("))
                result = true;
            else if (s.Contains(")"))
                result = true;
            else if (s.Contains(","))
                result = true;
            else if (s.Contains("[") || s.Contains("]"))
                result = true;
            return result;
        }

        /// <summary>
        /// 将敏感词汇替换为***
        /// </summary>
        /// <param name="s">S.</param>
        public string CopeWithForbiddenWord(string s)
        {
            // Replaces in list order, so an earlier word can consume text a later one would have
            // matched: with the list "ab", "b", the name "abc" becomes "***c", and "b" no longer
            // matches. Inserted asterisks are only changed again if a later entry matches them.
            for (int i = 0; i < ForbiddenString.Count; i++)
            {
                if (s.Contains(ForbiddenString[i]))
                    s = s.Replace(ForbiddenString[i], "***");
            }
            return s;
        }
    }

    /// <summary>
    /// 敏感词汇——结构数据
    /// </summary>
    [System.Serializable]
    public class ForbiddenNameData
    {
        public int ID;
        public string Name;
    }
    /// <summary>
    /// 随机词汇——结构数据
    /// </summary>
    [System.Serializable]
    public class RandomNameData
    {
        public int ID;
        public string Name;
        /// <summary>
        /// Picks the table in InitializeAllRandomNameInfo: 1 to 5 map to the five tables and any
        /// other value is skipped. ID becomes the key in that table.
        /// </summary>
        public int Type;
    }
}
