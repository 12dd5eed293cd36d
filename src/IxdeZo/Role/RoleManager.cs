using System.Collections.Generic;
using System.Linq;
using IxdeZo.Skill;
using IxdeZo.Stage;
using UnityEngine;

namespace IxdeZo.Role
{
    /// <summary>
    /// The roles on the battle field: the hero (Me) and the enemies it fights, each a GameObject
    /// with its RoleCpt under the "BattleField" object. A role's death goes to StageShell.
    /// </summary>
    public class RoleManager : IxdeZo.Utils.Singleton<RoleManager>
    {
        public RoleCpt Me;
        public List<RoleCpt> Enemies = new List<RoleCpt>();
        /// <summary>
        /// Heroes fighting beside Me (a team mate's), at Me's enemy.
        /// </summary>
        public List<RoleCpt> Friends = new List<RoleCpt>();
        private GameObject field;

        public RoleCpt MyHero()
        {
            return Me;
        }

        /// <summary>
        /// Clears the field and puts the hero against the given enemies; the first one fights.
        /// </summary>
        public void SetRoles(RoleData hero, List<RoleData> enemies, List<RoleData> friends = null)
        {
            if (field != null)
            {
                Object.Destroy(field);
            }
            field = new GameObject("BattleField");
            Me = NewRole(hero);
            Enemies.Clear();
            enemies.ForEach(e => Enemies.Add(NewRole(e)));
            Me.Enemy = Enemies.Find(e => e.Alive);
            Enemies.ForEach(e => e.Enemy = Me);
            Friends.Clear();
            (friends ?? new List<RoleData>()).ForEach(f => Friends.Add(NewRole(f)));
            Friends.ForEach(f => f.Enemy = Me.Enemy);
        }

        private RoleCpt NewRole(RoleData data)
        {
            var role = new GameObject(data.RoleName).AddComponent<RoleCpt>();
            role.transform.SetParent(field.transform);
            role.SetRole(data);
            return role;
        }

        /// <summary>
        /// The living enemies of that role within range of it (the nearest first when sorted);
        /// false when there are none.
        /// </summary>
        public bool HasEnemyInRange(RoleCpt role, float range, out List<RoleCpt> rolesInNear, bool sortByDistance)
        {
            List<RoleCpt> enemies = role == Me || Friends.Contains(role) ? Enemies : Friends.Concat(new[] { Me }).ToList();
            rolesInNear = enemies.FindAll(e => e != null && e.Alive && Vector3.Distance(e.transform.position, role.transform.position) <= range);
            if (sortByDistance)
            {
                rolesInNear = rolesInNear.OrderBy(e => Vector3.Distance(e.transform.position, role.transform.position)).ToList();
            }
            return rolesInNear.Count > 0;
        }

        public void OnRoleDead(RoleCpt role)
        {
            if (role == Me)
            {
                Singleton<StageShell>.Instance.OnHeroDead();
                return;
            }
            Me.Enemy = Enemies.Find(e => e.Alive);
            Friends.ForEach(f => f.Enemy = Me.Enemy);
            if (Me.Enemy == null)
            {
                Singleton<StageShell>.Instance.OnEnemiesDead();
            }
        }
    }
}
