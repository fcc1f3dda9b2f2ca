using System.Collections;
using System.Collections.Generic;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Draws ints from min..max (both included) that its rule allows, with UnityEngine.Random,
    /// so a seed repeats a run.
    /// </summary>
    public class Randomizer
    {
        public RandomRule randomRule;

        private readonly int min;
        private readonly int max;
        private readonly bool clearWhenExhausted;

        /// <summary>
        /// Draws the indices of the collection.
        /// </summary>
        public Randomizer(ICollection collection, bool clearWhenExhausted = true)
            : this(0, collection.Count - 1, clearWhenExhausted)
        {
        }

        /// <summary>
        /// When nothing is left to draw, clearWhenExhausted clears the blocks and draws on;
        /// otherwise getRandom returns -1.
        /// </summary>
        public Randomizer(int min, int max, bool clearWhenExhausted = true)
        {
            this.min = min;
            this.max = max;
            this.clearWhenExhausted = clearWhenExhausted;
            randomRule = new RandomRule();
        }

        public static Randomizer CreateRandomizer<TRule>(ICollection collection, bool clearWhenExhausted = true)
            where TRule : RandomRule, new()
        {
            Randomizer randomizer = new Randomizer(collection, clearWhenExhausted);
            randomizer.randomRule = new TRule();
            return randomizer;
        }

        public static Randomizer CreateRandomizer<TRule>(int min, int max, bool clearWhenExhausted = true)
            where TRule : RandomRule, new()
        {
            Randomizer randomizer = new Randomizer(min, max, clearWhenExhausted);
            randomizer.randomRule = new TRule();
            return randomizer;
        }

        /// <summary>
        /// A value the rule allows; noBlock draws without letting the rule block it.
        /// </summary>
        public int getRandom(bool noBlock = false)
        {
            List<int> allowed = Allowed();
            if (allowed.Count == 0 && clearWhenExhausted)
            {
                randomRule.clearBlocks();
                allowed = Allowed();
            }
            if (allowed.Count == 0)
            {
                return -1;
            }
            int value = allowed[UnityEngine.Random.Range(0, allowed.Count)];
            randomRule.drawn(value, !noBlock);
            return value;
        }

        private List<int> Allowed()
        {
            List<int> allowed = new List<int>();
            for (int value = min; value <= max; value++)
            {
                if (randomRule.allows(value))
                {
                    allowed.Add(value);
                }
            }
            return allowed;
        }
    }
}
