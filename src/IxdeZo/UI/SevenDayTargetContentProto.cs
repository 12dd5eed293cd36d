/*
 * Two enums pinned to explicit integers, RankPrizeType from 0 to 6 and RankType from 0 to 4.
 * Because the values are explicit, reordering the members leaves each number unchanged.
 */
using UnityEngine;
using FensaVel.UI;
using LitJson;
using DG.Tweening;
using IxdeZo.UI;
using FensaVel;

namespace IxdeZo.UI
{
    public enum RankPrizeType
    {
        gold = 0,
        diamond = 1,
        fashionGold = 2,
        levelTicket = 3,
        honor = 4,
        guildGold = 5,
        item = 6
    }

    public enum RankType
    {
        score = 0,
        power = 1,
        level = 2,
        arena = 3,
        guildBoss = 4,
    }
}
