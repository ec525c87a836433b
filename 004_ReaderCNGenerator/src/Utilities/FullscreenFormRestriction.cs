/*
 * Keeps a form maximized: on load it maximizes the form and turns off its maximize box, and after
 * each resize end or drag-drop it forces the maximized state back.
 */
using System;
using System.Windows.Forms;

namespace Reader_CN_Generator.Utilities
{
    public class FullscreenFormRestriction
    {
        public FullscreenFormRestriction(Form theForm)
        {
            theForm.Load += OnFormLoad;
            theForm.ResizeEnd += OnResize;
            theForm.DragDrop += OnResize;
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            ((Form)sender).WindowState = FormWindowState.Maximized;
            ((Form)sender).MaximizeBox = false;
        }

        private void OnResize(object sender, EventArgs e)
        {
            ((Form)sender).WindowState = FormWindowState.Maximized;
        }
    }
}
