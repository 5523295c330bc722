namespace Melvevio.ProductActivation
{
    partial class ActFrmB
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buynow = new System.Windows.Forms.Button();
            this.welcometext = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.Licensekey = new System.Windows.Forms.TextBox();
            this.emailkey = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.ActHelp = new System.Windows.Forms.PictureBox();
            this.goback = new System.Windows.Forms.PictureBox();
            this.bcontinue = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.button1 = new System.Windows.Forms.Button();
            this.msglbl = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ActHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.goback)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bcontinue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.SuspendLayout();
            // 
            // buynow
            // 
            this.buynow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buynow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buynow.Image = global::Melvevio.ProductActivation.Properties.Resources.bynow;
            this.buynow.Location = new System.Drawing.Point(30, 145);
            this.buynow.Margin = new System.Windows.Forms.Padding(0);
            this.buynow.Name = "buynow";
            this.buynow.Size = new System.Drawing.Size(101, 30);
            this.buynow.TabIndex = 7;
            this.buynow.UseVisualStyleBackColor = true;
            this.buynow.Click += new System.EventHandler(this.buynow_Click);
            // 
            // welcometext
            // 
            this.welcometext.AutoSize = true;
            this.welcometext.BackColor = System.Drawing.Color.White;
            this.welcometext.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.welcometext.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(9)))), ((int)(((byte)(8)))));
            this.welcometext.Location = new System.Drawing.Point(259, 26);
            this.welcometext.Name = "welcometext";
            this.welcometext.Size = new System.Drawing.Size(239, 17);
            this.welcometext.TabIndex = 0;
            this.welcometext.Text = "Enter your licensing information";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(259, 84);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(262, 30);
            this.label1.TabIndex = 1;
            this.label1.Text = "Enter the e-mail address that you provided when you purchased the software.";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(259, 158);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(244, 32);
            this.label3.TabIndex = 3;
            this.label3.Text = "Enter the license key that you recived when you purchased the software.";
            // 
            // Licensekey
            // 
            this.Licensekey.Location = new System.Drawing.Point(262, 190);
            this.Licensekey.Name = "Licensekey";
            this.Licensekey.Size = new System.Drawing.Size(259, 20);
            this.Licensekey.TabIndex = 4;
            this.Licensekey.TextChanged += new System.EventHandler(this.LicChanged);
            // 
            // emailkey
            // 
            this.emailkey.Location = new System.Drawing.Point(262, 117);
            this.emailkey.Name = "emailkey";
            this.emailkey.Size = new System.Drawing.Size(259, 20);
            this.emailkey.TabIndex = 2;
            this.emailkey.TextChanged += new System.EventHandler(this.emailchanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(-1, 311);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(554, 2);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::Melvevio.ProductActivation.Properties.Resources.bratetro_logo_1;
            this.pictureBox3.Location = new System.Drawing.Point(0, 313);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(229, 46);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 19;
            this.pictureBox3.TabStop = false;
            // 
            // ActHelp
            // 
            this.ActHelp.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_help;
            this.ActHelp.Location = new System.Drawing.Point(258, 325);
            this.ActHelp.Name = "ActHelp";
            this.ActHelp.Size = new System.Drawing.Size(73, 22);
            this.ActHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.ActHelp.TabIndex = 18;
            this.ActHelp.TabStop = false;
            this.ActHelp.Click += new System.EventHandler(this.ActHelp_Click);
            this.ActHelp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ActHelp_MDown);
            this.ActHelp.MouseLeave += new System.EventHandler(this.ActHelp_MLeave);
            this.ActHelp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ActHelp_Mup);
            // 
            // goback
            // 
            this.goback.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_goback;
            this.goback.Location = new System.Drawing.Point(371, 325);
            this.goback.Name = "goback";
            this.goback.Size = new System.Drawing.Size(73, 22);
            this.goback.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.goback.TabIndex = 17;
            this.goback.TabStop = false;
            this.goback.Click += new System.EventHandler(this.back_Click);
            this.goback.MouseDown += new System.Windows.Forms.MouseEventHandler(this.back_MDown);
            this.goback.MouseLeave += new System.EventHandler(this.back_MLeave);
            this.goback.MouseHover += new System.EventHandler(this.back_MHover);
            this.goback.MouseUp += new System.Windows.Forms.MouseEventHandler(this.back_Mup);
            // 
            // bcontinue
            // 
            this.bcontinue.Image = global::Melvevio.ProductActivation.Properties.Resources.btn_continue;
            this.bcontinue.Location = new System.Drawing.Point(450, 325);
            this.bcontinue.Name = "bcontinue";
            this.bcontinue.Size = new System.Drawing.Size(73, 22);
            this.bcontinue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.bcontinue.TabIndex = 16;
            this.bcontinue.TabStop = false;
            this.bcontinue.Click += new System.EventHandler(this.bcontinue_Click);
            this.bcontinue.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bcontinue_MDown);
            this.bcontinue.MouseLeave += new System.EventHandler(this.bcontinue_MLeave);
            this.bcontinue.MouseHover += new System.EventHandler(this.bcontinue_MHover);
            this.bcontinue.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bcontinue_Mup);
            // 
            // pictureBox4
            // 
            this.pictureBox4.Location = new System.Drawing.Point(-1, -3);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(229, 313);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox4.TabIndex = 20;
            this.pictureBox4.TabStop = false;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.White;
            this.button1.Enabled = false;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Location = new System.Drawing.Point(230, -3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(319, 313);
            this.button1.TabIndex = 21;
            this.button1.UseVisualStyleBackColor = false;
            // 
            // msglbl
            // 
            this.msglbl.ForeColor = System.Drawing.Color.Red;
            this.msglbl.Location = new System.Drawing.Point(264, 232);
            this.msglbl.Name = "msglbl";
            this.msglbl.Size = new System.Drawing.Size(256, 18);
            this.msglbl.TabIndex = 22;
            // 
            // ActFrmB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(549, 359);
            this.Controls.Add(this.msglbl);
            this.Controls.Add(this.buynow);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.ActHelp);
            this.Controls.Add(this.goback);
            this.Controls.Add(this.bcontinue);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.emailkey);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.Licensekey);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.welcometext);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActFrmB";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Activated += new System.EventHandler(this.OnFormEnter);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Activation_FormClosed);
            this.VisibleChanged += new System.EventHandler(this.VisableChange);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ActHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.goback)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bcontinue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Label welcometext;
        private System.Windows.Forms.Button buynow;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox Licensekey;
        public System.Windows.Forms.TextBox emailkey;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox ActHelp;
        private System.Windows.Forms.PictureBox goback;
        private System.Windows.Forms.PictureBox bcontinue;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label msglbl;
    }
}
