/*
 * Builds vector inputs in three layers: one row of three numeric inputs, a labelled row for a
 * point, and three such rows for an origin and two axis directions. The outer controls expose the
 * inner ones instead of copying values, so reads and writes go straight to the numeric inputs.
 */
using System.Windows.Forms;

namespace valneVex.Components
{
    /// <summary>
    /// Three numeric inputs in one row, for the X, Y and Z of a vector.
    /// </summary>
    public class VectorLine_NumericUpDown : UserControl
    {
        private CustomNumericUpDownControl[] mInputs = new CustomNumericUpDownControl[3];

        public VectorLine_NumericUpDown()
        {
            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            table.ColumnCount = 3;
            table.RowCount = 1;
            for (int i = 0; i < 3; i++)
            {
                // Each of the three columns gets an equal third of the width.
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / 3));
                mInputs[i] = new CustomNumericUpDownControl();
                mInputs[i].Dock = DockStyle.Fill;
                // The bounds are widened to the whole decimal range before the start value 0 is
                // set.
                mInputs[i].Minimum = decimal.MinValue;
                mInputs[i].Maximum = decimal.MaxValue;
                mInputs[i].Value = 0;
                table.Controls.Add(mInputs[i], i, 0);
            }
            Controls.Add(table);
            Height = mInputs[0].Height + 6;
        }

        /// <summary>
        /// X, Y and Z map to the first, second and third input, from left to right.
        /// </summary>
        public decimal X { get { return mInputs[0].Value; } set { mInputs[0].Value = value; } }
        public decimal Y { get { return mInputs[1].Value; } set { mInputs[1].Value = value; } }
        public decimal Z { get { return mInputs[2].Value; } set { mInputs[2].Value = value; } }
    }

    /// <summary>
    /// A point: labelled X, Y and Z inputs.
    /// </summary>
    public class CoordinateControl : UserControl
    {
        private VectorLine_NumericUpDown mVector = new VectorLine_NumericUpDown();

        public CoordinateControl()
        {
            Label label = new Label();
            label.Text = "X / Y / Z";
            label.Dock = DockStyle.Left;
            label.AutoSize = true;
            mVector.Dock = DockStyle.Fill;
            // The filling row is added before the label because docked controls are laid out
            // last-added first, which lets the label take its left strip first.
            Controls.Add(mVector);
            Controls.Add(label);
            Height = mVector.Height;
        }

        public VectorLine_NumericUpDown Vector
        {
            get { return mVector; }
        }
    }

    /// <summary>
    /// A coordinate system: origin and the X and Z axis directions.
    /// </summary>
    public class CoordinateSystemControl : UserControl
    {
        private CoordinateControl mOrigin = new CoordinateControl();
        private CoordinateControl mXAxis = new CoordinateControl();
        private CoordinateControl mZAxis = new CoordinateControl();

        public CoordinateSystemControl()
        {
            // The rows are added as Z, X, Origin with top docking; since later-added controls dock
            // first, Origin ends up on top, then the X axis, then the Z axis.
            foreach (CoordinateControl control in new CoordinateControl[] { mZAxis, mXAxis, mOrigin })
            {
                control.Dock = DockStyle.Top;
                Controls.Add(control);
            }
            Height = 3 * mOrigin.Height;
        }

        public CoordinateControl Origin { get { return mOrigin; } }
        public CoordinateControl XAxis { get { return mXAxis; } }
        public CoordinateControl ZAxis { get { return mZAxis; } }
    }
}
