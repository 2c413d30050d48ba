/*
 * Keeps an ordered list of ClosedCaption objects on top of CollectionBase, with helpers to merge,
 * sort and flatten the captions. Add refuses null, and the typed indexer casts each stored item
 * back to ClosedCaption. ToStringArray reads each caption's Text in index order, and ToString
 * joins that array with newlines, so the current sort order decides the order of the output lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Wellenor.Common
{
    [Serializable]
    public sealed class ClosedCaptionCollection : System.Collections.CollectionBase
    {
        public void Add(ClosedCaption caption)
        {
            if (caption == null)
            {
                throw new System.ArgumentNullException("caption");
            }

            this.InnerList.Add(caption);
        }

        public void AddRange(ClosedCaptionCollection captions)
        {
            // Copies the other collection's items straight from its inner list, keeping their
            // order and appending them after the existing ones.
            this.InnerList.AddRange(captions.InnerList);
        }

        public void Sort(System.Collections.IComparer comparer)
        {
            if (comparer == null)
            {
                throw new System.ArgumentNullException("comparer");
            }

            // Sorts the stored items in place, so later index reads and text output follow the
            // comparer's order.
            this.InnerList.Sort(comparer);
        }

        public ClosedCaption this[int index]
        {
            get
            {
                return (ClosedCaption)this.List[index];
            }

            set
            {
                this.List[index] = value;
            }
        }

        public override string ToString()
        {
            return string.Join(Environment.NewLine, this.ToStringArray());
        }

        public string[] ToStringArray()
        {
            string[] result = new string[this.Count];

            for (int i = 0; i < result.Length; i++)
            {
                // A null Text is stored as null here, and string.Join in ToString writes it as an
                // empty line.
                result[i] = this[i].Text;
            }

            return result;            
        }
    }
}
