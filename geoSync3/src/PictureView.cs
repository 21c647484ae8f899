using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsMobile.Forms;
using NorteZa.Geometry;
using NorteZa.Carto;
using NorteZa.MapControls.Tools;

namespace geoSync3
{
    /// <summary>
    /// 현장촬영 : 누른 객체의 사진을 찍어 field 3 에 사진 경로를 저장합니다.
    /// </summary>
    public class PictureView : ToolClass
    {
        private IFeatureLayer _layer;
        private string _project;

        public PictureView(Form1 frm, IFeatureLayer layer, string projectFileName)
        {
            _layer = layer;
            _project = projectFileName;
        }

        protected override void OnMouseDown(object sender, MouseEventArgs e)
        {
            // The tap is searched in screen pixels with a 20 pixel buffer, as Memo does.
            IPoint pnt = new PointClass();
            pnt.X = e.X;
            pnt.Y = e.Y;
            ISpatialFilter filter = new SpatialFilterClass();
            filter.Geometry = pnt;
            filter.Buffer = 20;

            IFeatureClass fc = (IFeatureClass)_layer.Class;
            IFeatureCursor cur = fc.Search(filter);
            cur.Flush();
            IFeature feat = cur.Next();
            if (feat == null)
            {
                MessageBox.Show("선택된 객체가 없습니다.");
                return;
            }
            if (MessageBox.Show(feat.GetValue(1).ToString() + " 의 사진을 촬영 하시겠습니까?", "사진촬영", MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                return;

            CameraCaptureDialog cameraCaptureDlg = new CameraCaptureDialog();
            cameraCaptureDlg.InitialDirectory = "\\My Documents\\My Project";
            cameraCaptureDlg.Mode = CameraCaptureMode.Still;
            cameraCaptureDlg.StillQuality = CameraCaptureStillQuality.Normal;
            cameraCaptureDlg.Title = "Camera";
            if (cameraCaptureDlg.ShowDialog() != DialogResult.OK || cameraCaptureDlg.FileName == null)
            {
                MessageBox.Show("사진 촬영을 취소 합니다");
                cameraCaptureDlg.Dispose();
                return;
            }

            // The shot is kept under the project's name; the camera's own file is removed.
            string path = "\\My Documents\\My Project\\" + _project + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg";
            File.Copy(cameraCaptureDlg.FileName, path, true);
            File.Delete(cameraCaptureDlg.FileName);
            cameraCaptureDlg.Dispose();

            fc.BeginEdit();
            feat.SetValue(3, path);
            feat.Save();
            fc.SaveEdit();
            fc.Compress();

            // The photo is listed in the project file, so deleting the project deletes it too.
            FileStream fileStream = new FileStream("\\My Documents\\\\My Project\\\\" + _project + ".gsp", FileMode.Append, FileAccess.Write);
            StreamWriter wr = new StreamWriter(fileStream, System.Text.Encoding.UTF8);
            wr.WriteLine(path);
            wr.Flush();
            wr.Close();
            fileStream.Close();

            MessageBox.Show("사진을 저장 하였습니다.");
            // Form1.test() waits for this flag, then leaves camera mode.
            Form1.check_pi = true;
        }
    }
}
