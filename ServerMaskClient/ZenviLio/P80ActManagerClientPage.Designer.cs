namespace ZenviLio
{
    partial class P80ActManagerClientPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public P80ActManagerClientPage()
        {
            InitializeComponent();
        }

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ACT_STATUS = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.ACT_TRIAL_DAYS = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.email_box = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.License_box = new System.Windows.Forms.TextBox();
            this.activate = new System.Windows.Forms.Button();
            this.errordata = new System.Windows.Forms.Label();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.ACT_STATUS);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.ACT_TRIAL_DAYS);
            this.groupBox2.Location = new System.Drawing.Point(12, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(560, 45);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Activation";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(9, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 17);
            this.label3.TabIndex = 0;
            this.label3.Text = "Status:";
            // 
            // ACT_STATUS
            // 
            this.ACT_STATUS.Location = new System.Drawing.Point(65, 19);
            this.ACT_STATUS.Name = "ACT_STATUS";
            this.ACT_STATUS.Size = new System.Drawing.Size(150, 17);
            this.ACT_STATUS.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(250, 19);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(90, 17);
            this.label5.TabIndex = 2;
            this.label5.Text = "Trial days left:";
            // 
            // ACT_TRIAL_DAYS
            // 
            this.ACT_TRIAL_DAYS.Location = new System.Drawing.Point(346, 19);
            this.ACT_TRIAL_DAYS.Name = "ACT_TRIAL_DAYS";
            this.ACT_TRIAL_DAYS.Size = new System.Drawing.Size(60, 17);
            this.ACT_TRIAL_DAYS.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.email_box);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.License_box);
            this.groupBox1.Controls.Add(this.activate);
            this.groupBox1.Location = new System.Drawing.Point(12, 54);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(560, 74);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Activate";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(9, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "E-mail:";
            // 
            // email_box
            // 
            this.email_box.Location = new System.Drawing.Point(95, 17);
            this.email_box.Name = "email_box";
            this.email_box.Size = new System.Drawing.Size(300, 20);
            this.email_box.TabIndex = 1;
            this.email_box.TextChanged += new System.EventHandler(this.emailchanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(9, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 17);
            this.label2.TabIndex = 2;
            this.label2.Text = "License key:";
            // 
            // License_box
            // 
            this.License_box.Enabled = false;
            this.License_box.Location = new System.Drawing.Point(95, 43);
            this.License_box.Name = "License_box";
            this.License_box.Size = new System.Drawing.Size(300, 20);
            this.License_box.TabIndex = 3;
            this.License_box.TextChanged += new System.EventHandler(this.LicChanged);
            // 
            // activate
            // 
            this.activate.Location = new System.Drawing.Point(410, 41);
            this.activate.Name = "activate";
            this.activate.Size = new System.Drawing.Size(90, 23);
            this.activate.TabIndex = 4;
            this.activate.Text = "Activate";
            this.activate.UseVisualStyleBackColor = true;
            this.activate.Click += new System.EventHandler(this.activate_click);
            // 
            // errordata
            // 
            this.errordata.ForeColor = System.Drawing.Color.Red;
            this.errordata.Location = new System.Drawing.Point(12, 131);
            this.errordata.Name = "errordata";
            this.errordata.Size = new System.Drawing.Size(560, 17);
            this.errordata.TabIndex = 2;
            // 
            // P80ActManagerClientPage
            // 
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.errordata);
            this.Name = "P80ActManagerClientPage";
            this.Size = new System.Drawing.Size(584, 151);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
