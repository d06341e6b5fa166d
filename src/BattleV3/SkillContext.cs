/*
 * Holds the attributes and crit and hit flags for one skill resolution; Format needs Attr set,
 * since it calls Attr.Format.
 */
namespace BattleV3
{
    public class SkillContext
    {
        public FighterAttr Attr;
        public bool IsCritical = false;
        public bool IsHit = false;

        public SkillContext()
        {
        }

        // Debug
        public string Format()
        {
            string message = string.Format("{0}, isCrit:{1}, isHit{2}", Attr.Format(), IsCritical, IsHit);
            return message;
        }
    }
}
