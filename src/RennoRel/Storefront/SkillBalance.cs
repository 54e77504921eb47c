using System;

namespace RennoRel.Storefront
{
    /// <summary>The cost of each level of the skills in one skill slot.</summary>
    [Serializable]
    public class SkillBalance
    {
        public int[] costs;
    }
}
