/*
 * Publishes a local tree of RDL report files to a Reporting Services server through its SOAP
 * service. It creates a folder named after the database, a data-sources subfolder holding one
 * shared SQL data source, and one server folder for each first-level directory and each
 * second-level directory, the latter upper-cased. Each .rdl file in a second-level directory has
 * its root Language set to "=User!Language" (added when missing) and is saved back to disk, then
 * uploaded and bound to the shared data source. A failure on one folder or report is logged and
 * counted and the run goes on, while a failure anywhere else ends the run with an error box.
 * Procesar runs on the form's worker thread, so every control change goes through ActualizaTB and
 * ActualizaPB.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using ImplementaReportesW32.ServicioSoapRS;
using System.Xml;

namespace ImplementaReportesW32
{
    /// <summary>
    /// Keeps no state between calls: the form creates one instance to validate and another to run,
    /// and all run state lives in Procesar's locals.
    /// </summary>
    public class Implementa
    {
        /// <summary>
        /// Delegate shapes matching ActualizaPB and ActualizaTB, so each can call itself again
        /// through Control.Invoke.
        /// </summary>
        private delegate void SetProgressBarCallback(ProgressBar pgbOrigen, Int32 iValor, Boolean bSetMax);
        private delegate void SetTextCallback(TextBox tbOrigen, string strTexto);

        /// <summary>
        /// Takes inputs that the form has already trimmed and validated, with strDirArch as the
        /// local root whose subdirectories become topic folders. It returns nothing, so the outcome
        /// shows only in the log and the final message box.
        /// </summary>
        public void Procesar(TextBox tbProgreso, ProgressBar pgbGeneral, String strUrlServRS, String strServSql, String strNomBDat, String strDirArch)
        {
            // Counts per-folder and per-report failures without stopping the run, and selects
            // which final message box is shown.
            Int32 iError = 0;
            String strAviso = String.Empty;
            // The log as written so far. Each line is appended here and the whole text handed to
            // ActualizaTB, so the worker never reads the text box.
            String strDetalle = String.Empty;
            // Read once here, at the start, on the form's thread, and used as the caption of every
            // message box the run shows.
            String strTitulo  = (String)tbProgreso.Parent.Invoke(new Func<String>(() => tbProgreso.Parent.Text));
            // Reused for every report, and each file's bytes replace the previous one's.
            Byte[] definition = null;
            Warning[] warnings = null;

            // Clears the log and resets the bar first, so a second run does not show the previous
            // run's output.
            ActualizaTB(tbProgreso, String.Empty);
            ActualizaPB(pgbGeneral, 0, false);

            try
            {
                //Crear instancias del Web Service SOAP para Reporting Services
                Uri uUrlServicio = new Uri(strUrlServRS);
                ActualizaTB(tbProgreso, strDetalle = String.Format("Implementando desde {0}...{1}", strDirArch, Environment.NewLine));

                // A malformed URL has already thrown in the Uri constructor, which the outer
                // Exception handler turns into an error box before anything is created on the
                // server.
                ReportingService2010 rsServ = new ReportingService2010();
                rsServ.Url = uUrlServicio.AbsoluteUri;
                // Every SOAP call runs as the Windows user running this program.
                rsServ.Credentials = System.Net.CredentialCache.DefaultCredentials;
                CatalogItem catalogItem;

                // Fixed names, so every run for a database targets the same data-source item and
                // overwrites it.
                String strCarpetaOrigenDatos = "OrigenesDatos";
                String strOrigenDatos = "Talrozo";

                //Crea las carpetas base en el Reporting Services
                String strRSFolder = String.Format("/{0}", strNomBDat);
                String strRSSubFolder = String.Format("/{0}/{1}", strNomBDat, strCarpetaOrigenDatos);

                //Si no existe la carpeta principal, crearla
                String strTipoElemento = rsServ.GetItemType(strRSFolder);
                // The folder is created when the server reports the path as anything other than a
                // folder, for example database "Ventas" gives "/Ventas". This creation is outside
                // any inner try, so its failure aborts the whole run.
                if (strTipoElemento == "Unknown" || strTipoElemento != "Folder")
                {
                    // Created under the server root, named exactly as the database was typed.
                    rsServ.CreateFolder(strNomBDat, "/", null);
                    ActualizaTB(tbProgreso, strDetalle += String.Format("Creada la carpeta {0}{1}", strRSFolder, Environment.NewLine));
                }

                //Si no existe la carpeta OrigenesDatos, crearla
                strTipoElemento = rsServ.GetItemType(strRSSubFolder);
                // As with the main folder, a failure here aborts the run, and the data source
                // cannot be created without this folder.
                if (strTipoElemento == "Unknown" || strTipoElemento != "Folder")
                {
                    rsServ.CreateFolder(strCarpetaOrigenDatos, strRSFolder, null);
                    ActualizaTB(tbProgreso, strDetalle += String.Format("Creada la carpeta {0}{1}", strRSSubFolder, Environment.NewLine));
                }

                //Crear el objeto de origen de datos
                DataSourceDefinition newDataSource = new DataSourceDefinition();
                // With Integrated, the report server connects to SQL Server under the identity of
                // the user viewing the report.
                newDataSource.CredentialRetrieval = CredentialRetrievalEnum.Integrated;  //Integrated, None, Prompt, Store
                // Server "SQL01" and database "Ventas" give "data source=SQL01;initial
                // catalog=Ventas".
                newDataSource.ConnectString = String.Format("data source={0};initial catalog={1}", strServSql, strNomBDat);
                newDataSource.Enabled = true;
                // The *Specified flags decide whether the SOAP serializer sends the matching
                // value: Enabled is sent, while ImpersonateUser is left out.
                newDataSource.EnabledSpecified = true;
                newDataSource.Extension = "SQL";
                newDataSource.ImpersonateUserSpecified = false;
                newDataSource.Prompt = null;
                newDataSource.WindowsCredentials = false;

                // The overwrite flag is true, so a rerun replaces the existing data source instead
                // of failing.
                catalogItem = rsServ.CreateDataSource(
                        strOrigenDatos,
                        strRSSubFolder,
                        true,
                        newDataSource,
                        null);

                DataSourceReference refDataSource = new DataSourceReference();
                // Must match the path created just above, for example
                // "/Ventas/OrigenesDatos/Talrozo".
                refDataSource.Reference = String.Format("{0}/{1}", strRSSubFolder, strOrigenDatos);

                // Built once and reused for every report. Its Name is the report-side data source
                // name that gets pointed at the shared item.
                DataSource[] ds = new DataSource[1];
                ds[0] = new DataSource();
                ds[0].Item = refDataSource;
                ds[0].Name = strOrigenDatos;
 

                //Leer todos los directorios TEMA y si no existen crearlos en el Reporting Services
                IEnumerable<String> dirTemas = Directory.EnumerateDirectories(strDirArch);
                Int32 iContFolders = 0;
                Int32 iCantidadFolders = 0;
                // EnumerateDirectories is lazy, so Count walks the directory once and the foreach
                // below walks it again.
                iCantidadFolders = dirTemas.Count();
                // Sets the maximum first, then the value, giving one step per topic directory.
                // With 4 topic directories the bar reads 1 of 4 after the first. With none, the
                // loop does nothing and the success message still appears.
                ActualizaPB(pgbGeneral, iCantidadFolders, true);
                ActualizaPB(pgbGeneral, 0, false);

                // Only first-level directories are read here, and files lying directly in
                // strDirArch are ignored.
                foreach (String dirTema in dirTemas)
                {
                    DirectoryInfo di = new DirectoryInfo(dirTema);
                    // Topic folder names keep their local casing, for example directory
                    // "Contabilidad" gives "/Ventas/Contabilidad".
                    String strRSTema = String.Format("{0}/{1}", strRSFolder, di.Name);
                    String strNomFolderTema = di.Name;

                    //Si no existe la carpeta tema, crearla
                    strTipoElemento = rsServ.GetItemType(strRSTema);

                    // The GetItemType call just above is outside this try, so a SOAP failure while
                    // checking the path ends the whole run through the outer handler. Only a
                    // CreateFolder failure is logged and counted here.
                    try
                    {
                        if (strTipoElemento == "Unknown" || strTipoElemento != "Folder")
                        {
                            rsServ.CreateFolder(strNomFolderTema, strRSFolder, null);
                            ActualizaTB(tbProgreso, strDetalle += String.Format("Creada la carpeta {0}{1}", strRSTema, Environment.NewLine));
                        }
                    }
                    catch (System.Web.Services.Protocols.SoapException errMsg)
                    {
                        // The fault's Detail XML is logged as received, since it carries the
                        // server's error details rather than a generic message.
                        ActualizaTB(tbProgreso, strDetalle += String.Format("*ERROR creando carpeta {0}: {1}{2}", strRSTema, errMsg.Detail.InnerXml, Environment.NewLine));
                        iError++;
                    }
                    catch (Exception errMsg)
                    {
                        ActualizaTB(tbProgreso, strDetalle += String.Format("*ERROR creando carpeta {0}: {1}{2}", strRSTema, errMsg.Message, Environment.NewLine));
                        iError++;
                    }

                    //Leer todos los subdirectorios, crear las subcarpetas en el Reporting Services y buscar los reportes .RDL
                    IEnumerable<String> dirApls = Directory.EnumerateDirectories(dirTema);
                    // A failed topic folder does not skip its subdirectories: they are still
                    // processed and their own failures are logged separately.
                    foreach (String dirApl in dirApls)
                    {
                        DirectoryInfo diApl = new DirectoryInfo(dirApl);
                        // Directory "nomina" under "Contabilidad" gives
                        // "/Ventas/Contabilidad/NOMINA". Directories deeper than this level are
                        // not read.
                        String strRSApl = String.Format("{0}/{1}/{2}", strRSFolder, strNomFolderTema, diApl.Name.ToUpper());
                        String strNomFolderApl = diApl.Name.ToUpper();

                        //Si no existe la carpeta de la aplicación, crearla
                        strTipoElemento = rsServ.GetItemType(strRSApl);

                        try
                        {
                            if (strTipoElemento == "Unknown" || strTipoElemento != "Folder")
                            {
                                rsServ.CreateFolder(strNomFolderApl, strRSTema, null);
                                ActualizaTB(tbProgreso, strDetalle += String.Format("Creada la carpeta {0}{1}", strRSApl, Environment.NewLine));
                            }
                        }
                        catch (System.Web.Services.Protocols.SoapException errMsg)
                        {
                            ActualizaTB(tbProgreso, strDetalle += String.Format("*ERROR creando carpeta {0}: {1}{2}", strRSApl, errMsg.Detail.InnerXml, Environment.NewLine));
                            iError++;
                        }
                        catch (Exception errMsg)
                        {
                            ActualizaTB(tbProgreso, strDetalle += String.Format("*ERROR creando carpeta {0}: {1}{2}", strRSApl, errMsg.Message, Environment.NewLine));
                            iError++;
                        }

                        //Publicar todos los reportes
                        IEnumerable<String> ArchsApl = Directory.EnumerateFiles(dirApl, "*.rdl");
                        // Only .rdl files lying directly in the application directory are read.
                        // Each file has its own try, so one bad file does not stop the rest.
                        foreach (String ArchApl in ArchsApl)
                        {
                            XmlDocument xmlRDL = new XmlDocument();
                            // With no resolver, Load does not fetch external DTDs or entities that
                            // the file references.
                            xmlRDL.XmlResolver = null;
                            XmlNodeList nodoLanguage;
                            XmlNode nodoModificar;

                            FileInfo fiRDL = new FileInfo(ArchApl);
                            // "Ventas.rdl" gives "VENTAS", which becomes the report's name on the
                            // server.
                            String strNombreRep = fiRDL.Name.ToUpper().Replace(".RDL", "");

                            try
                            {
                                //ArchivoXML
                                xmlRDL.Load(ArchApl);
                                nodoModificar = xmlRDL.DocumentElement;
                                // Only the root's own Language counts, as the indexer further
                                // down reads it. A Language nested in another element (in a
                                // Style, for example) leaves the report without one, so it is
                                // added.
                                nodoLanguage = xmlRDL.DocumentElement.SelectNodes("*[name()='Language']");

                                Boolean bModificar = false;
                                if (nodoLanguage.Count > 0)
                                {
                                    // Only the first child named Language is rewritten.
                                    nodoModificar = xmlRDL.DocumentElement["Language"];
                                    if (nodoModificar != null)
                                    {
                                        // This Reporting Services expression makes the report's
                                        // language follow the viewing user's language.
                                        nodoModificar.InnerText = "=User!Language";
                                        bModificar = true;
                                    }
                                }
                                else
                                {
                                    // Created in the root's namespace, so it is written without an
                                    // empty xmlns and reads as an RDL element. It is appended
                                    // after the root's existing children.
                                    XmlElement newLanguage = xmlRDL.CreateElement("Language", nodoModificar.NamespaceURI);
                                    newLanguage.InnerText = "=User!Language";
                                    nodoModificar.AppendChild(newLanguage);
                                    bModificar = true;
                                }

                                if (bModificar)
                                {
                                    // The local file is rewritten in place before upload, so the
                                    // source folder changes on every run, even when the value was
                                    // already "=User!Language".
                                    xmlRDL.Save(ArchApl);
                                    // BaseURI is the file URI of the loaded file, so the log shows
                                    // the full local path.
                                    ActualizaTB(tbProgreso, strDetalle += String.Format("Modificado el reporte {0}{1}", xmlRDL.BaseURI, Environment.NewLine));
                                }

                                //Abrir y leer archivo
                                FileStream stream = File.OpenRead(ArchApl);
                                // The bytes come from the file just saved, so the edited Language
                                // is what reaches the server.
                                definition = new Byte[stream.Length];
                                stream.Read(definition, 0, (Int32)stream.Length);
                                stream.Close();

                                // Crear el reporte en el Reporting Service
                                catalogItem = rsServ.CreateCatalogItem(
                                                "Report",       // catalogo (Report, LinkedReport, Report Builder Report, Report Part)
                                                strNombreRep,   // nombre reporte
                                                strRSApl,       // nombre carpeta en RS
                                                true,
                                                definition,
                                                null,
                                                out warnings);

                                //Propiedades del reporte a publicar incluye Language=
                                Property[] catalogoPropiedades = new Property[1];
                                Property objPropiedad = new Property();
                                objPropiedad.Name = "Language";
                                objPropiedad.Value = "";
                                catalogoPropiedades[0] = objPropiedad;

                                // This path points to the report just uploaded, for example
                                // "/Ventas/Contabilidad/NOMINA/VENTAS". The upload's overwrite
                                // flag is true, so an existing report with that name was replaced.
                                String strPathReporte = catalogItem.Path;

                                //Asigna la fuente de datos al reporte
                                rsServ.SetItemDataSources(strPathReporte, ds);

                                // Logged only when the upload and the binding both succeed. If the
                                // binding fails, the uploaded report stays on the server and the
                                // error branch logs it.
                                ActualizaTB(tbProgreso, strDetalle += String.Format("Creado el reporte {0}{1}", catalogItem.Name, Environment.NewLine));
                            }
                            catch (System.Web.Services.Protocols.SoapException errMsg)
                            {
                                ActualizaTB(tbProgreso, strDetalle += String.Format("*ERROR Implementando reporte {0}: {1}{2}", strNombreRep, errMsg.Detail.InnerXml, Environment.NewLine));
                                iError++;
                            }
                            catch (System.Xml.XmlException errMsg)
                            {
                                // A file that is not well-formed XML fails at Load, before
                                // anything is saved or uploaded.
                                ActualizaTB(tbProgreso, strDetalle += String.Format("*ERROR Implementando reporte {0}: {1}{2}", strNombreRep, errMsg.Message, Environment.NewLine));
                                iError++;
                            }
                            catch (Exception errMsg)
                            {
                                ActualizaTB(tbProgreso, strDetalle += String.Format("*ERROR Implementando reporte {0}: {1}{2}", strNombreRep, errMsg.Message, Environment.NewLine));
                                iError++;
                            }
                        }
                    }

                    //Avanzar progressbar
                    ActualizaPB(pgbGeneral, ++iContFolders, false);
                }

                //Mostrar mensaje de finalizado
                if (iError > 0)
                {
                    // The log line is the same in both branches, and only the box text and icon
                    // reflect iError.
                    ActualizaTB(tbProgreso, strDetalle += "Proceso Finalizado." + Environment.NewLine);
                    strAviso = "Proceso Finalizado." + Environment.NewLine 
                              + "Se presentó al menos un error en la implementación de reportes." + Environment.NewLine 
                              + "Revise el detalle del progreso para mas información.";
                    MessageBox.Show(strAviso, strTitulo, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    ActualizaTB(tbProgreso, strDetalle += "Proceso Finalizado." + Environment.NewLine);
                    strAviso = "Proceso finalizado con éxito." + Environment.NewLine 
                               + "Revise el detalle del progreso para mas información.";
                    MessageBox.Show(strAviso, strTitulo, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Web.Services.Protocols.SoapException errMsg)
            {
                // Reached by failures outside the per-item blocks, such as the URL, the base
                // folders, the data source, a GetItemType check or reading local directories.
                // Folders and reports created before the failure stay on the server.
                strAviso = String.Format("*ERROR implementando reportes: {0}{1}", errMsg.Detail.InnerXml, Environment.NewLine);
                MessageBox.Show(strAviso, strTitulo, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception errMsg)
            {
                strAviso = String.Format("*ERROR implementando reportes: {0}{1}", errMsg.Message, Environment.NewLine);
                MessageBox.Show(strAviso, strTitulo, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// bSetMax selects whether iValor becomes the Maximum or the Value. When called from the
        /// worker, the method re-enters itself through the parent's Invoke, which blocks until the
        /// form's thread has run it, so updates apply in call order.
        /// </summary>
        private void ActualizaPB(ProgressBar pgbGeneral, Int32 iValor, Boolean bSetMax)
        {
            if (pgbGeneral.InvokeRequired)
            {
                //Es una llamada de un hilo diferente al hilo que originó el cuadro de texto, crear un delegado
                SetProgressBarCallback d = new SetProgressBarCallback(ActualizaPB);
                pgbGeneral.Parent.Invoke(d, new object[] { pgbGeneral, iValor, bSetMax });
            }
            else
            {
                if (bSetMax)
                {
                    pgbGeneral.Maximum = iValor;
                }
                else
                {
                    // The Value must lie within Minimum and Maximum or the ProgressBar throws.
                    // Procesar keeps it between 0 and the topic count.
                    pgbGeneral.Value = iValor;
                }  
            }
        }

        /// <summary>
        /// Replaces the whole text. Callers append by passing the log kept so far plus the new
        /// line.
        /// </summary>
        private void ActualizaTB(TextBox tbProgreso, String strTexto)
        {
            // Marshalled like ActualizaPB. The text is replaced on every call, so the form's
            // TextChanged handler fires each time.
            if (tbProgreso.InvokeRequired)
            {
                //Es una llamada de un hilo diferente al hilo que originó el cuadro de texto, crear un delegado
                SetTextCallback d = new SetTextCallback(ActualizaTB);
                tbProgreso.Parent.Invoke(d, new object[] { tbProgreso, strTexto });
            }
            else
            {
                //Es el mismo hilo que creó el cuadro de texto. 
                tbProgreso.Text = strTexto;
            }
        }


        /// <summary>
        /// Returns an empty string when every check passes, otherwise one message. Each failing
        /// check overwrites the previous message, so an empty URL together with an empty folder
        /// reports only the folder. Whitespace-only input counts as empty, and the URL's format is
        /// not checked here.
        /// </summary>
        internal String ValidaValores(String strUrl, String strServidor, String strBD, String strCarpeta)
        {
            String strMsgError = String.Empty;

            //Validar que requeridos estén diligenciados
            if (String.IsNullOrWhiteSpace(strUrl))
            {
                strMsgError = "Debe digitar la URL del servicio de Reporting Services";
            }

            if (String.IsNullOrWhiteSpace(strServidor))
            {
                strMsgError = "Debe digitar el nombre del servidor";
            }

            if (String.IsNullOrWhiteSpace(strBD))
            {
                strMsgError = "Debe digitar el nombre de la base de datos";
            }

            //Valida carpeta
            if (String.IsNullOrWhiteSpace(strCarpeta))
            {
                strMsgError = "Debe seleccionar la ruta de la carpeta origen de los reportes";
            }
            else
            {
                // Existence is checked on the local file system at the moment of the click.
                if (!Directory.Exists(strCarpeta))
                {
                    strMsgError = "La carpeta seleccionada no existe";
                }
            }
            return strMsgError;
        }


    }
}
