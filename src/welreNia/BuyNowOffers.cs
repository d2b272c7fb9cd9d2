/*
 * A fixed dialog offering two ways to buy a license. One button opens the product's purchase
 * address, or a fixed store page if none is set. Another opens a PayPal link whose license option
 * follows the chosen radio button. The second radio button starts checked, matching the link
 * field's initial value.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace welreNia
{
	public class BuyNowOffers : Form
	{
		private IContainer components;

		private Button button1;

		private Button button2;

		private PictureBox pictureBox1;

		private Button button3;

		private RadioButton radioButton1;

		private RadioButton radioButton2;

		public Product pd { get; set; }

		/// <summary>
		/// Starts on the corporate option; the radio handlers overwrite it and button3 opens its
		/// latest value.
		/// </summary>
		public string paypal_buy_link = "https://www.paypal.com/cgi-bin/webscr?cmd=_s-xclick&hosted_button_id=YOUR_HOSTED_BUTTON_ID&on0=License%20Type&os0=Corporate%20License";

		public BuyNowOffers()
		{
			InitializeComponent();
		}

		private void BuyNowOffers_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Uses pd.pd_buyurl only when both pd and that URL are non-null; otherwise opens the store
		/// page.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			if (pd != null)
			{
				if (pd.pd_buyurl != null)
				{
					Process.Start(pd.pd_buyurl);
				}
				else
				{
					Process.Start("http://www.store.example/msg-email-extractor/buynow.html");
				}
			}
			else
			{
				Process.Start("http://www.store.example/msg-email-extractor/buynow.html");
			}
		}

		private void button2_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Fires on every change of radioButton1's Checked value and sets the personal-license
		/// link.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, EventArgs e)
		{
			paypal_buy_link = "https://www.paypal.com/cgi-bin/webscr?cmd=_s-xclick&hosted_button_id=YOUR_HOSTED_BUTTON_ID&on0=License%20Type&os0=Personal%20License";
		}

		private void radioButton2_CheckedChanged(object sender, EventArgs e)
		{
			paypal_buy_link = "https://www.paypal.com/cgi-bin/webscr?cmd=_s-xclick&hosted_button_id=YOUR_HOSTED_BUTTON_ID&on0=License%20Type&os0=Corporate%20License";
		}

		private void button3_Click(object sender, EventArgs e)
		{
			Process.Start(paypal_buy_link);
		}

		protected override void Dispose(bool disposing)
		{
			// Frees designer-created components only on explicit disposal, not during
			// finalization.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(BuyNowOffers));
			button1 = new Button();
			button2 = new Button();
			pictureBox1 = new PictureBox();
			button3 = new Button();
			radioButton1 = new RadioButton();
			radioButton2 = new RadioButton();
			((ISupportInitialize)pictureBox1).BeginInit();
			SuspendLayout();
			button1.FlatAppearance.BorderColor = Color.Silver;
			button1.FlatStyle = FlatStyle.Flat;
			button1.Image = (Image)resources.GetObject("button1.Image");
			button1.Location = new Point(156, 351);
			button1.Name = "button1";
			button1.Size = new Size(189, 28);
			button1.TabIndex = 0;
			button1.Text = "Buy Now - www.store.example";
			button1.TextImageRelation = TextImageRelation.ImageBeforeText;
			button1.UseVisualStyleBackColor = true;
			button1.Click += new EventHandler(button1_Click);
			button2.FlatAppearance.BorderColor = Color.Silver;
			button2.FlatStyle = FlatStyle.Flat;
			button2.Image = (Image)resources.GetObject("button2.Image");
			button2.Location = new Point(351, 351);
			button2.Name = "button2";
			button2.Size = new Size(82, 28);
			button2.TabIndex = 1;
			button2.Text = "Close";
			button2.TextImageRelation = TextImageRelation.ImageBeforeText;
			button2.UseVisualStyleBackColor = true;
			button2.Click += new EventHandler(button2_Click);
			pictureBox1.Dock = DockStyle.Top;
			pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
			pictureBox1.Location = new Point(0, 0);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new Size(440, 264);
			pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
			pictureBox1.TabIndex = 2;
			pictureBox1.TabStop = false;
			button3.FlatAppearance.BorderColor = Color.Silver;
			button3.FlatStyle = FlatStyle.Flat;
			button3.Image = (Image)resources.GetObject("button3.Image");
			button3.Location = new Point(0, 351);
			button3.Name = "button3";
			button3.Size = new Size(150, 28);
			button3.TabIndex = 3;
			button3.Text = "Direct Buy Now PayPal";
			button3.TextImageRelation = TextImageRelation.ImageBeforeText;
			button3.UseVisualStyleBackColor = true;
			button3.Click += new EventHandler(button3_Click);
			radioButton1.AutoSize = true;
			radioButton1.Location = new Point(12, 280);
			radioButton1.Name = "radioButton1";
			radioButton1.Size = new Size(247, 17);
			radioButton1.TabIndex = 4;
			radioButton1.Text = "$19 USD Yearly Subcription - Personal License";
			radioButton1.UseVisualStyleBackColor = true;
			radioButton1.CheckedChanged += new EventHandler(radioButton1_CheckedChanged);
			radioButton2.AutoSize = true;
			radioButton2.Checked = true;
			radioButton2.Location = new Point(12, 312);
			radioButton2.Name = "radioButton2";
			radioButton2.Size = new Size(304, 17);
			radioButton2.TabIndex = 5;
			radioButton2.TabStop = true;
			radioButton2.Text = "$99 USD For Life Time License Validity - Corporate License";
			radioButton2.UseVisualStyleBackColor = true;
			radioButton2.CheckedChanged += new EventHandler(radioButton2_CheckedChanged);
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.White;
			ClientSize = new Size(440, 400);
			Controls.Add(radioButton2);
			Controls.Add(radioButton1);
			Controls.Add(button3);
			Controls.Add(pictureBox1);
			Controls.Add(button2);
			Controls.Add(button1);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Icon = (Icon)resources.GetObject("$this.Icon");
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "BuyNowOffers";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Buy Now - Registered Version";
			Load += new EventHandler(BuyNowOffers_Load);
			((ISupportInitialize)pictureBox1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
