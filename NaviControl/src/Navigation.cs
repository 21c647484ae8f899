using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/**
 * 이 클래스는 Navigation 화면을 보여주는 기능과 관련 있습니다. 
 */

namespace NaviControl
{
    /// <summary>
    /// Wraps one NaviPanel docked to fill the control and pushes the current angles and display
    /// mode to it on every change and on resize.
    /// </summary>
    public class Navigation : UserControl
    {
        // 기준이 되는 속도 0.35 m/s
        private const double MIN_SPEED = 0.35;

        private NaviPanel naviPanel1;
        private System.ComponentModel.IContainer components = null;

        // 선수 방향 
        private double velocityBearing = 0.0;
        // 도래
        private double degreeForTriangle = 0.0;
        // navi Style : true일 시 절대적인 표시방법을 사용한다.
        private bool naviStyle = true;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.naviPanel1 = new NaviPanel();
            this.SuspendLayout();
            // 
            // naviPanel1
            // 
            this.naviPanel1.Location = new System.Drawing.Point(1, 1);
            this.naviPanel1.Name = "naviPanel1";
            this.naviPanel1.Size = new System.Drawing.Size(218, 211);
            // 
            // Navigation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.naviPanel1);
            this.Name = "Navigation";
            this.Size = new System.Drawing.Size(220, 213);
            this.Resize += new System.EventHandler(this.Navigation_Resize);
            this.ResumeLayout(false);
        }

        public Navigation()
        {
            InitializeComponent();

            // 컨트롤 크기를 100,100으로 지정
            this.Size = new Size(100, 100);
            // 네비패널이 컨트롤 전체를 채우도록 지정
            naviPanel1.Dock = DockStyle.Fill;

            // Navi화면을 다시 그린다
            RepaintNavi();
        }

        /// <summary>
        /// SetVelocity : 속력과 방향 관련 정보를 세팅한다.
        /// </summary>
        /// <param name="course">방향</param>
        /// <param name="speed">속도</param>
        public void SetVelocity(double course, double speed)
        {
            // Below 0.35 m/s the course is treated as unreliable, so the bearing falls back to 0
            // instead of following a noisy heading.
            if (speed < MIN_SPEED)
            {
                velocityBearing = 0.0;
            }
            else
            {
                // Course arrives in degrees and is stored in radians; for example 90 becomes about
                // 1.5708.
                velocityBearing = course * Math.PI / 180.0;
            }

            // Navi화면을 다시그린다.
            RepaintNavi();
        }

        private void Deg2Rad(double degree)
        {
            // Stores the triangle angle in radians and redraws; 180 degrees gives about 3.1416.
            degreeForTriangle = degree * 3.141592654 / 180.0;
            
            // Navi화면을 다시 그린다.
            RepaintNavi();
        }

        /// <summary>
        /// ChoosingNaviStyle : Navi의 스타일 정보를 설정합니다
        /// </summary>
        /// <param name="degree">도래</param>
        /// <param name="style">스타일 참:절대 좌표, 거짓:헤드업</param>
        public void ChoosingNaviStyle(double degree, bool style)
        {
            naviStyle = style;
            // In the fixed view the degree is used with its sign; in the heads-up view a negative
            // degree is wrapped around the circle, so -30 draws the same as 330.
            if (naviStyle == true)
            {
                Deg2Rad(degree);
            }
            else if(naviStyle == false)
            {
                if (degree >= 0.0)
                {
                    Deg2Rad(degree);
                }
                else
                {
                    double bDegree = (degree % 360.0) + 360.0;
                    Deg2Rad(bDegree);
                }
            }
        }

        private void RepaintNavi()
        {
            if (naviStyle == true)
            {
                // The fixed view ignores the velocity bearing and always passes 0, so only the
                // heads-up view rotates with the course.
                naviPanel1.CreateBuffer(degreeForTriangle, 0.0, naviStyle);
            }
            else
            {
                naviPanel1.CreateBuffer(degreeForTriangle, velocityBearing, naviStyle);
            }
            
            naviPanel1.Refresh();
        }

        private void Navigation_Resize(object sender, EventArgs e)
        {
            RepaintNavi();
        }
    }
}
