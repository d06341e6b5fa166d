using System.Text;

namespace BattleV3
{
    /// <summary>
    /// One value per FighterAttrType. As a delta (SkillContext.Attr) it is added to a fighter's
    /// attributes with Modify.
    /// </summary>
    public class FighterAttr
    {
        private const int Count = (int)FighterAttrType.Impale + 1;
        private float[] values = new float[Count];

        public float Get(FighterAttrType type)
        {
            return values[(int)type];
        }

        public void Set(FighterAttrType type, float value)
        {
            values[(int)type] = value;
        }

        /// <summary>
        /// Adds each value of delta to this one's.
        /// </summary>
        public void Modify(FighterAttr delta)
        {
            if (delta == null)
            {
                return;
            }
            for (int i = 0; i < Count; i++)
            {
                values[i] += delta.values[i];
            }
        }

        public FighterAttr Clone()
        {
            var copy = new FighterAttr();
            values.CopyTo(copy.values, 0);
            return copy;
        }

        public string Format()
        {
            var sb = new StringBuilder();
            for (int i = 0; i < Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(", ");
                }
                sb.Append(((FighterAttrType)i).ToString()).Append(':').Append(values[i].ToString("0.##"));
            }
            return sb.ToString();
        }
    }
}
