namespace IxdeZo.Data
{
    /// <summary>
    /// A set of base attributes (the ones FLAttri names): what an equipment's colour and the
    /// hero's own points give.
    /// </summary>
    public class FLAttribute
    {
        public float Strength;
        public float Agility;
        public float Intelligence;
        public float Spirit;
        public float Stamina;
        public float Luck;

        public FLAttribute()
        {
        }

        public FLAttribute(ColorAttriData data)
        {
            Strength = data.Strength;
            Agility = data.Agility;
            Intelligence = data.Intelligence;
            Spirit = data.Spirit;
            Stamina = data.Stamina;
            Luck = data.Luck;
        }

        /// <summary>
        /// A new set with every attribute of this one times ratio.
        /// </summary>
        public FLAttribute Multiply(float ratio)
        {
            FLAttribute result = new FLAttribute();
            result.Strength = Strength * ratio;
            result.Agility = Agility * ratio;
            result.Intelligence = Intelligence * ratio;
            result.Spirit = Spirit * ratio;
            result.Stamina = Stamina * ratio;
            result.Luck = Luck * ratio;
            return result;
        }

        /// <summary>
        /// The attributes that are not zero, in FLAttri order.
        /// </summary>
        public System.Collections.Generic.Dictionary<FLAttri, float> GetNonEmptyAttriList()
        {
            var list = new System.Collections.Generic.Dictionary<FLAttri, float>();
            foreach (FLAttri attri in System.Enum.GetValues(typeof(FLAttri)))
            {
                float value = (float)typeof(FLAttribute).GetField(attri.ToString()).GetValue(this);
                if (value != 0f)
                {
                    list.Add(attri, value);
                }
            }
            return list;
        }
    }
}
