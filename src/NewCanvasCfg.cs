/*
 * Lets the user choose a canvas width, height and background colour in a fixed-size modal dialog
 * built wholly in code. The chosen colour is held in a field and mirrored onto the colour button,
 * and the property setter and the click handler both keep the two in step. The size is read
 * straight from the two numeric inputs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GraEditor
{
	/// <summary>
	/// Dialog for the canvas size and background colour.
	/// </summary>
	public class NewCanvasCfg : System.Windows.Forms.Form
	{
		#region 定义变量
		private Color canvasBackColor = Color.White;
		private NumericUpDown numWidth;
		private NumericUpDown numHeight;
		private Button btnBackColor;
		#endregion

		#region Constructor
		public NewCanvasCfg()
		{
			InitializeComponent();
		}
		#endregion

		#region 属性
		public Size CanvasSize
		{
			get { return new Size((int)numWidth.Value, (int)numHeight.Value); }
			set
			{
				// Values outside the inputs' range of 1 to 10000 make NumericUpDown throw.
				numWidth.Value = value.Width;
				numHeight.Value = value.Height;
			}
		}

		/// <summary>
		/// White unless set or another colour is chosen.
		/// </summary>
		public Color CanvasBackColor
		{
			get { return canvasBackColor; }
			set { canvasBackColor = btnBackColor.BackColor = value; }
		}
		#endregion

		/// <summary>
		/// A cancelled colour dialog leaves both the field and the button colour unchanged.
		/// </summary>
		private void btnBackColor_Click(object sender, EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = canvasBackColor;

			if (DialogResult.OK == dlg.ShowDialog(this))
			{
				canvasBackColor = dlg.Color;
				btnBackColor.BackColor = dlg.Color;
			}
		}

		#region 窗体布局
		private NumericUpDown AddSizeInput(string text, int y)
		{
			Label label = new Label();
			label.Text = text;
			label.Location = new Point(12, y + 3);
			label.AutoSize = true;
			NumericUpDown num = new NumericUpDown();
			num.Minimum = 1;
			num.Maximum = 10000;
			num.Value = 600;
			num.Location = new Point(100, y);
			num.Width = 100;
			this.Controls.Add(label);
			this.Controls.Add(num);
			return num;
		}

		private void InitializeComponent()
		{
			this.numWidth = AddSizeInput("宽度（像素）", 12);
			this.numHeight = AddSizeInput("高度（像素）", 42);

			this.btnBackColor = new Button();
			this.btnBackColor.Text = "背景颜色";
			this.btnBackColor.Location = new Point(100, 72);
			this.btnBackColor.BackColor = canvasBackColor;
			this.btnBackColor.Click += new EventHandler(this.btnBackColor_Click);

			Button btnOK = new Button();
			btnOK.Text = "确定";
			btnOK.Location = new Point(40, 112);
			btnOK.DialogResult = DialogResult.OK;

			Button btnCancel = new Button();
			btnCancel.Text = "取消";
			btnCancel.Location = new Point(130, 112);
			btnCancel.DialogResult = DialogResult.Cancel;

			this.Controls.Add(this.btnBackColor);
			this.Controls.Add(btnOK);
			this.Controls.Add(btnCancel);
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.ClientSize = new Size(240, 150);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
		}
		#endregion
	}
}
