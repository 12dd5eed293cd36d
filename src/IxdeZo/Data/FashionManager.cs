using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// Holds every fashion of the fashion table and tells the hero's role what it wears.
    /// </summary>
    public class FashionManager : Singleton<FashionManager>
    {
        public List<FashionInfo> AllFashionList = new List<FashionInfo>();

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            foreach (FashionData data in LocalData.Instance.FashionDataList)
            {
                AllFashionList.Add(new FashionInfo(data));
            }
        }

        public FashionInfo GetFashionById(int id)
        {
            return AllFashionList.Find(t => t.FasionId == id);
        }

        public FashionInfo GetFashionByRewardId(int rewardId)
        {
            return AllFashionList.Find(t => t.RewardId == rewardId);
        }

        /// <summary>
        /// Casts the current hero's worn fashions as "RefreshRoleFashion" on "Data" (newValue: a
        /// FashionCptData, 0 for an empty position), for the view of the hero's role to dress it.
        /// </summary>
        public void RefreshMyselfRoleFashion()
        {
            Singleton<MessageManager>.Instance.CastEvent("Data", null, GetFashionCptData(User.Me.CurHero, null), "RefreshRoleFashion");
        }

        /// <summary>
        /// What the hero wears, with the fashion (when not null) put on at its position instead.
        /// </summary>
        public FashionCptData GetFashionCptData(HeroInfo hero, FashionInfo tryOn)
        {
            Dictionary<FashionPos, FashionInfo> body = new Dictionary<FashionPos, FashionInfo>(hero.BodyFashionList);
            if (tryOn != null)
            {
                body[tryOn.FaPosition] = tryOn;
            }
            FashionCptData data = new FashionCptData();
            data.helmetID = GetWornId(body, FashionPos.Helmet);
            data.maskID = GetWornId(body, FashionPos.Mask);
            data.bracerID = GetWornId(body, FashionPos.Bracer);
            data.weaponID = GetWornId(body, FashionPos.Weapon);
            data.beltID = GetWornId(body, FashionPos.Belt);
            data.wingID = GetWornId(body, FashionPos.Wing);
            return data;
        }

        private static int GetWornId(Dictionary<FashionPos, FashionInfo> body, FashionPos pos)
        {
            return body.ContainsKey(pos) && body[pos] != null ? body[pos].FasionId : 0;
        }
    }
}
