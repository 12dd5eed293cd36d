using System.Collections.Generic;
using UnityEngine;

namespace IxdeZo.Role
{
    /// <summary>
    /// What a buff does to its role.
    /// </summary>
    public enum RoleBuffEffect
    {
        Silent,
        Stun,
        AttackUp,
    }

    /// <summary>
    /// A buff on a role until EndTime (game time).
    /// </summary>
    public class RoleBuff
    {
        public RoleBuffEffect Effect;
        public RoleCpt Role;
        public float Value;
        public float EndTime;
    }

    /// <summary>
    /// The buffs on the battle field's roles; a buff counts until its time runs out.
    /// </summary>
    public class RoleBuffManager : MonoSingleton<RoleBuffManager>
    {
        public List<RoleBuff> Buffs = new List<RoleBuff>();

        public void AddBuff(RoleBuffEffect effect, RoleCpt role, float value, float seconds)
        {
            Buffs.Add(new RoleBuff { Effect = effect, Role = role, Value = value, EndTime = Time.time + seconds });
        }

        public RoleBuff GetAnExistBuff(RoleBuffEffect effect, RoleCpt role)
        {
            Buffs.RemoveAll(b => b.EndTime <= Time.time);
            return Buffs.Find(b => b.Effect == effect && b.Role == role);
        }
    }
}
