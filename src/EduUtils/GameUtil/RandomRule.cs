using System.Collections.Generic;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Which values a Randomizer may draw. This default rule blocks every value it draws, so
    /// draws do not repeat.
    /// </summary>
    public class RandomRule
    {
        private readonly HashSet<int> blocks = new HashSet<int>();
        private int lastDrawn = -1;

        /// <summary>
        /// Keeps value out of later draws.
        /// </summary>
        public void addBlock(int value)
        {
            blocks.Add(value);
        }

        /// <summary>
        /// The value drawn last.
        /// </summary>
        public int getLastBlock()
        {
            return lastDrawn;
        }

        internal virtual bool allows(int value)
        {
            return !blocks.Contains(value);
        }

        internal virtual void drawn(int value, bool block)
        {
            lastDrawn = value;
            if (block)
            {
                blocks.Add(value);
            }
        }

        internal void clearBlocks()
        {
            blocks.Clear();
        }
    }

    public static class RandomizerRules
    {
        /// <summary>
        /// Draws block nothing, but the value drawn last is never drawn next.
        /// </summary>
        public class SemiRandom : RandomRule
        {
            internal override bool allows(int value)
            {
                return base.allows(value) && value != getLastBlock();
            }

            internal override void drawn(int value, bool block)
            {
                base.drawn(value, false);
            }
        }
    }
}
