/*
 * Lists features under one root tree node and shows the selected feature's field names and values
 * in a two-column grid. The caller constructs the form and fills it with either LoadData overload;
 * each feature becomes a numbered child whose Tag holds the IFeature, and selecting it rebuilds
 * the grid in tree_AfterSelect. The caption, root text and column headers come from Setup.GetInfo.
 * When built with isEdit true, a click on a value cell shows a text box over that cell.
 */
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using NorteZa.Carto;

namespace NorteZa.MapControls.Tools.Frm
{
    internal class FrmInfo : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.TreeView tree;
        private System.Windows.Forms.DataGrid grid;
        private System.Windows.Forms.DataGridTableStyle data;
        private System.Windows.Forms.DataGridTextBoxColumn col1;
        private System.Windows.Forms.DataGridTextBoxColumn col2;
        /// <summary>
        /// Root node; features are added beneath it, which is how tree_AfterSelect tells a feature
        /// (Parent set) from the root.
        /// </summary>
        private System.Windows.Forms.TreeNode node;

        /// <summary>
        /// 得到Form窗体上的文本
        /// </summary>
        private string FrmInfoCaption;
        private string FrmInfoNodeText;
        private string FrmInfoColumn1;
        private string FrmInfoColumn2;

        private bool _isEdit;
        private TextBox txtValue;

        /// <summary>
        /// Used by grid_MouseDown: CellPixelW is txtValue's x position and CellPixelH the step per
        /// row, with row 0 placed one step down.
        /// </summary>
        private const int CellPixelH = 21;
        private const int CellPixelW = 73;

        /// <summary>
        /// 清除资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Form窗体的界面生成方法
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.tree = new System.Windows.Forms.TreeView();
            this.grid = new System.Windows.Forms.DataGrid();
            this.data = new System.Windows.Forms.DataGridTableStyle();
            this.col1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.col2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.SuspendLayout();
            // 
            // tree
            // 
            this.tree.Dock = System.Windows.Forms.DockStyle.Left;
            this.tree.Location = new System.Drawing.Point(0, 0);
            this.tree.Name = "tree";
            this.tree.Size = new System.Drawing.Size(76, 268);
            this.tree.TabIndex = 0;
            this.tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tree_AfterSelect);
            // 
            // grid
            // 
            this.grid.BackgroundColor = System.Drawing.Color.FromArgb(((byte)(128)), ((byte)(128)), ((byte)(128)));
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(76, 0);
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(164, 268);
            this.grid.TabIndex = 1;
            this.grid.TableStyles.Add(this.data);
            this.grid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
            // 
            // data
            // 
            this.data.GridColumnStyles.Add(this.col1);
            this.data.GridColumnStyles.Add(this.col2);
            this.data.MappingName = "data";
            // 
            // col1
            // 
            this.col1.MappingName = "col1";
            // 
            // col2
            // 
            this.col2.MappingName = "col2";
            this.col2.Width = 80;
            // 
            // FrmInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.tree);
            this.Menu = this.mainMenu1;
            this.Name = "FrmInfo";
            this.Text = "Information";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 构造函数，isEdit=false表示只读不可编辑
        /// </summary>
        public FrmInfo(bool isEdit)
        {
            InitializeComponent();

            //调用文本方法
            getText();
            this.Text = this.FrmInfoCaption;

            // The grid starts with an empty two-column table until a feature is selected.
            DataTable dt = new DataTable();
            dt.Columns.Add("col1");
            dt.Columns.Add("col2");
            this.grid.DataSource = dt;

            node = new TreeNode();
            node.Text = this.FrmInfoNodeText;

            this.tree.Nodes.Add(node);

            _isEdit = isEdit;

            // Hidden editor hosted inside the grid; its width 80 matches col2.
            txtValue = new TextBox();
            txtValue.Visible = false;
            txtValue.Text = "";
            txtValue.Width = 80;
            this.grid.Controls.Add(txtValue);

            //调用FrmInfo文本方法
            this.grid.TableStyles[0].GridColumnStyles[0].HeaderText = this.FrmInfoColumn1;
            this.grid.TableStyles[0].GridColumnStyles[1].HeaderText = this.FrmInfoColumn2;


        }

        /// <summary>
        /// 得到FrmInfo窗体的所有文本
        /// </summary>
        private void getText()
        {
            // Each text is looked up by a key equal to its field's name.
            this.FrmInfoCaption = Setup.GetInfo("FrmInfoCaption");
            this.FrmInfoNodeText = Setup.GetInfo("FrmInfoNodeText");
            this.FrmInfoColumn1 = Setup.GetInfo("FrmInfoColumn1");
            this.FrmInfoColumn2 = Setup.GetInfo("FrmInfoColumn2");
        }

        /// <summary>
        /// 数据装载
        /// </summary>
        /// <param name="cur"></param>
        public void LoadData(IFeatureCursor cur)
        {
            cur.Flush();
            IFeature pFeature = cur.Next();

            TreeNode pNode;
            // Numbering restarts at 1 on every call, even when the root already has children.
            int i = 1;
            while (pFeature != null)
            {
                pNode = new TreeNode();
                pNode.Text = i.ToString();
                pNode.Tag = pFeature;
                this.node.Nodes.Add(pNode);
                pFeature = cur.Next();
                i++;
            }

            // Selecting the first child raises AfterSelect, so the grid shows that feature at
            // once; an empty cursor adds nothing and leaves the grid empty.
            if (node.Nodes.Count > 0)
                tree.SelectedNode = node.Nodes[0];
        }

        public void LoadData(IFeature Feat)
        {
            // A null feature is ignored; otherwise it becomes child "1" and is selected, which
            // fills the grid.
            if (Feat != null)
            {
                TreeNode pNode = new TreeNode();
                pNode.Text = "1";
                pNode.Tag = Feat;
                this.node.Nodes.Add(pNode);

                this.tree.SelectedNode = pNode;
            }
        }

        /// <summary>
        /// 选择节点后出现接下来的处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only feature nodes have a parent; selecting the root clears the grid.
            if (e.Node.Parent != null)
            {
                IFeature pFeature = (IFeature)e.Node.Tag;

                // Named "data" so the grid's table style, with its headers and col2 width,
                // applies.
                DataTable pTable = new DataTable("data");
                pTable.Columns.Add("col1");
                pTable.Columns.Add("col2");

                // One row per field: the field name, then the feature's value at the same index.
                // Example: fields ID and NAME yield two rows.
                for (int i = 0; i < pFeature.Class.Fields.FieldCount; i++)
                {
                    DataRow pRow = pTable.NewRow();

                    pRow[0] = pFeature.Class.Fields.GetField(i).Name;
                    pRow[1] = pFeature.GetValue(i);

                    pTable.Rows.Add(pRow);
                }

                grid.DataSource = pTable;
            }
            else
            {
                DataTable pTable = new DataTable();
                pTable.Columns.Add("col1");
                pTable.Columns.Add("col2");
                grid.DataSource = pTable;
            }
        }

        private void grid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Nothing happens on a read-only form.
            if (_isEdit)
            {
                // HitTest gives row -1 outside the data rows, so only a value cell in column 1
                // shows the box. Example: row 2 puts txtValue at (73, 63).
                int iRow = grid.HitTest(e.X, e.Y).Row;
                int iColumn = grid.HitTest(e.X, e.Y).Column;

                if (iRow >= 0 && iColumn == 1)
                {
                    this.txtValue.Location = new Point(CellPixelW, CellPixelH * (iRow+1));
                    txtValue.Visible = true;
                }
            }
        }
    }
}
