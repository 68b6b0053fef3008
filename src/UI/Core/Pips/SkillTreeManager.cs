using System.Collections.Generic;
using UnityEngine;

namespace UI.Core
{
    /// <summary>
    /// The skills each entity has learnt, by skill type; stat rows add their values.
    /// </summary>
    public class SkillTreeManager
    {
        /// <summary>
        /// One learnt skill and the value it adds.
        /// </summary>
        public class Skill
        {
            public int skillType;
            public int value;
        }

        public static SkillTreeManager Instance { get; } = new SkillTreeManager();

        public readonly Dictionary<GameObject, List<Skill>> Skills = new Dictionary<GameObject, List<Skill>>();

        public void AddSkill(GameObject receiver, int skillType, int value)
        {
            if (receiver == null)
            {
                return;
            }

            if (!Skills.TryGetValue(receiver, out var list))
            {
                Skills[receiver] = list = new List<Skill>();
            }

            list.Add(new Skill { skillType = skillType, value = value });
        }

        /// <summary>
        /// The receiver's skills of that type; none for an unknown receiver.
        /// </summary>
        public IEnumerable<Skill> FetchSkill(GameObject receiver, int skillType)
        {
            if (receiver == null || !Skills.TryGetValue(receiver, out var list))
            {
                yield break;
            }

            foreach (var skill in list)
            {
                if (skill.skillType == skillType)
                {
                    yield return skill;
                }
            }
        }
    }
}
