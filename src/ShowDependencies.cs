/*
 * Shows a dependency map in a read-only rich text box. Each key is printed in bold, followed by
 * its values one per line with case-insensitive duplicates removed, and a blank line ends each
 * group.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace L3DDateiOrg
{
    public partial class ShowDependencies : Form
    {
        public ShowDependencies(Dictionary<string,IList<string>> dependencies)
        {
            InitializeComponent();

 
            foreach (KeyValuePair<string, IList<string>> pair in dependencies)
            {
                // The text length before appending marks where the key starts, so Select bolds
                // exactly the key.
                int oldLen = richTextBox1.Text.Length;

                richTextBox1.AppendText(pair.Key + "\n");
                richTextBox1.Select(oldLen,pair.Key.Length);
                richTextBox1.SelectionFont = new Font(richTextBox1.Font, FontStyle.Bold);
                foreach(string text in CreateUniqueList(pair.Value))
                {
                    richTextBox1.AppendText(text + "\n");
                }
                richTextBox1.AppendText("\n");
            }
        }

        /// <summary>
        /// Keeps the first spelling of each value in its original order; the comparison is
        /// quadratic in the list length.
        /// </summary>
        IList<string> CreateUniqueList(IList<string> list)
        {
            List<string> result = new List<string>(list.Count);

            for (int i = 0; i < list.Count; i++)
            {
                bool found = false;
                foreach (string val in result)
                {
                    // "A.l3dobj" and "a.L3DOBJ" count as one entry.
                    if (list[i].Equals(val, StringComparison.InvariantCultureIgnoreCase) )
                    {
                        found = true;
                        break;
                    }
                }
                if( ! found ) 
                    result.Add(list[i]);
            }

            return result;
        }
    }


}
