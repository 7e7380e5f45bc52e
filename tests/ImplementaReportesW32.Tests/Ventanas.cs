using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ImplementaReportesW32.Tests
{
    /// <summary>
    /// Runs the form's code on a thread of its own, as the program does, and answers the dialogs
    /// that it opens from a timer on that thread.
    /// </summary>
    internal static class Ventanas
    {
        internal static void EnHiloUI(Action accion)
        {
            Exception error = null;
            Thread hilo = new Thread(() =>
            {
                try
                {
                    accion();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            hilo.IsBackground = true;
            hilo.SetApartmentState(ApartmentState.STA);
            hilo.Start();
            Assert.True(hilo.Join(TimeSpan.FromMinutes(1)), "La ventana no terminó.");
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// Hands the first dialog that shows over the main form to the action.
        /// </summary>
        internal static void AlAbrirDialogo(Form frmPrincipal, Action<Form> accion)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                Form dialogo = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != frmPrincipal && f.Visible);
                if (dialogo != null)
                {
                    timer.Dispose();
                    accion(dialogo);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// A private field: a component of the form, or the text of a message box, which Mono
        /// draws on the box and keeps in a field.
        /// </summary>
        internal static T Campo<T>(Object objeto, String strCampo)
        {
            return (T)objeto.GetType().GetField(strCampo, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(objeto);
        }

        internal static T Control<T>(Form frm, String strNombre) where T : Control
        {
            return (T)frm.Controls.Find(strNombre, true).Single();
        }

        internal static void Pulsar(Form dialogo, String strBoton)
        {
            Button boton = Todos(dialogo).OfType<Button>().First(b => b.Text == strBoton);
            boton.PerformClick();
        }

        private static System.Collections.Generic.IEnumerable<Control> Todos(Control padre)
        {
            foreach (Control hijo in padre.Controls)
            {
                yield return hijo;
                foreach (Control nieto in Todos(hijo))
                {
                    yield return nieto;
                }
            }
        }
    }
}
