/*
 * Holds the timeline's models, the loaded MIDI data in smf and a horizontal scale, and passes
 * changes on to the main form. The constructor puts one model at Models[0]; the rectangle updates
 * start at index 1, so they touch only the patterns of models added after it.
 */
using MetMotMk;

using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MetMotMk
{
    public class TimeLine
    {
        public TimeLine()
        {
            Model mtrModel = null;
            this.Models = new ArrayList();
            mtrModel = new Model();
            mtrModel.Name = new MMD.String("メトロノーム");
            mtrModel.Height = 30;
            this.Models.Add(mtrModel);
            this.m_tickScale = 1.0D;
            this.Changed = false;
        }

        public double PixelsPerTick()
        {
            // One quarter note, DeltaTime ticks, spans 48 pixels: with DeltaTime 480 a tick is 0.1
            // pixel. smf must be loaded before this is called.
            return 48.0D / this.smf.Header.DeltaTime;
        }

        public void UpdatePatternRectangles()
        {
            int i, j;
            Pattern pattern = null;
            var mdlModel = default(Model);

            for (i = 1; i < Models.Count; i++)
            {
                mdlModel = (Model)Models[i];
                for (j = 0; j < mdlModel.Patterns.Count; j++)
                {
                    pattern = (Pattern)mdlModel.Patterns[j];
                    pattern.UpdateRectangle();
                }
            }
        }

        public void UpdateScaledPatternRectangles()
        {
            int i, j;
            Pattern pattern = null;
            var mdlModel = default(Model);

            for (i = 1; i < Models.Count; i++)
            {
                mdlModel = (Model)Models[i];
                for (j = 0; j < mdlModel.Patterns.Count; j++)
                {
                    pattern = (Pattern)mdlModel.Patterns[j];
                    pattern.UpdateScaledRectangle();
                }
            }
        }

        public double tickScale
        {
            get
            {
                double tickScale;
                tickScale = m_tickScale;
                return tickScale;
            }

            set
            {
                // Each assignment recomputes the scaled rectangle of every pattern, even when the
                // value is unchanged.
                m_tickScale = value;
                this.UpdateScaledPatternRectangles();
            }
        }

        public bool Changed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool Changed;
                bool value;
                value = m_Changed;
                Changed = value;
                return Changed;
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // The main form is told only when the flag goes from false to true; setting true
                // again, or setting false, notifies no one.
                if (value && (m_Changed != value))
                {
                    this.OnDataChanged();
                }

                m_Changed = value;
            }
        }

        private void OnDataChanged()
        {
            MetMotMk.Form1 frmMainForm = null;
            // Looks up the open form named Form1; if none is open the call below throws
            // NullReferenceException.
            frmMainForm = (MetMotMk.Form1)Application.OpenForms["Form1"];
            frmMainForm.OnDataChanged();
        }



        public SMF.File smf;
        public ArrayList Models;

        private bool m_Changed;
        private double m_tickScale;
    }
}
