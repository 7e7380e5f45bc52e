// Stand-in for SQL Server Reporting Services: a working replacement for the ReportService2010.asmx
// endpoint (SOAP 1.1, document/literal, wrapped) with only GetItemType, CreateFolder,
// CreateDataSource, CreateCatalogItem and SetItemDataSources. The catalog lives in memory and every
// change is printed on the console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace ReportServer
{
    public class ServidorReportes
    {
        private const String NsSoap = "http://schemas.xmlsoap.org/soap/envelope/";
        private const String NsRS = "http://schemas.microsoft.com/sqlserver/reporting/2010/03/01/ReportServer";

        /// <summary>
        /// An item of the catalog. Only the members of its type are set.
        /// </summary>
        private class Elemento
        {
            public String Tipo;
            public XmlDocument Definicion;
            public String Extension;
            public String ConnectString;
            public String CredentialRetrieval;
            public Dictionary<String, String> OrigenesDatos = new Dictionary<String, String>();
        }

        /// <summary>
        /// A SOAP fault with the Reporting Services error code that goes in its detail.
        /// </summary>
        private class FallaRS : Exception
        {
            public readonly String Codigo;

            public FallaRS(String strCodigo, String strMensaje) : base(strMensaje)
            {
                Codigo = strCodigo;
            }
        }

        /// <summary>
        /// The listener keeps HttpListener's default anonymous access, so requests are answered
        /// without any credentials, unlike a report server, which by default requires Windows
        /// authentication of the caller.
        /// </summary>
        private readonly HttpListener listener = new HttpListener();
        // Paths are matched without regard to case, as the report server does.
        private readonly Dictionary<String, Elemento> catalogo = new Dictionary<String, Elemento>(StringComparer.OrdinalIgnoreCase);

        public ServidorReportes(Int32 iPuerto)
        {
            listener.Prefixes.Add(String.Format("http://localhost:{0}/ReportServer/", iPuerto));
            catalogo["/"] = new Elemento { Tipo = "Folder" };
        }

        public String Url
        {
            get { return listener.Prefixes.First() + "ReportService2010.asmx"; }
        }

        /// <summary>
        /// Starts listening and answers the requests one at a time on a background thread.
        /// </summary>
        public void Iniciar()
        {
            listener.Start();
            Thread hilo = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    Atender(listener.GetContext());
                }
            });
            hilo.IsBackground = true;
            hilo.Start();
        }

        private void Atender(HttpListenerContext contexto)
        {
            String strCuerpo;
            try
            {
                XmlDocument xmlPeticion = new XmlDocument();
                xmlPeticion.Load(contexto.Request.InputStream);
                XmlElement llamada = ((XmlElement)xmlPeticion.GetElementsByTagName("Body", NsSoap)[0]).ChildNodes.OfType<XmlElement>().First();
                strCuerpo = String.Format("<{0}Response xmlns=\"{1}\">{2}</{0}Response>", llamada.LocalName, NsRS, Ejecutar(llamada));
            }
            catch (Exception ex)
            {
                FallaRS falla = ex as FallaRS ?? new FallaRS("rsInternalError", ex.Message);
                contexto.Response.StatusCode = 500;
                strCuerpo = String.Format("<soap:Fault><faultcode>soap:Server</faultcode><faultstring>{0}</faultstring><detail><ErrorCode xmlns=\"{1}\">{2}</ErrorCode><Message xmlns=\"{1}\">{0}</Message></detail></soap:Fault>",
                    SecurityElement.Escape(falla.Message), NsRS, falla.Codigo);
                Console.WriteLine("Falla {0}: {1}", falla.Codigo, falla.Message);
            }

            Byte[] respuesta = Encoding.UTF8.GetBytes(String.Format("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"{0}\"><soap:Body>{1}</soap:Body></soap:Envelope>", NsSoap, strCuerpo));
            contexto.Response.ContentType = "text/xml; charset=utf-8";
            contexto.Response.ContentLength64 = respuesta.Length;
            contexto.Response.OutputStream.Write(respuesta, 0, respuesta.Length);
            contexto.Response.Close();
        }

        /// <summary>
        /// Runs one call and returns the content of its response element.
        /// </summary>
        private String Ejecutar(XmlElement llamada)
        {
            switch (llamada.LocalName)
            {
                case "GetItemType":
                    Elemento elemento;
                    return Nodo("Type", catalogo.TryGetValue(Valor(llamada, "ItemPath"), out elemento) ? elemento.Tipo : "Unknown");

                case "CreateFolder":
                    return Crear(Valor(llamada, "Folder"), Valor(llamada, "Parent"), false, new Elemento { Tipo = "Folder" });

                case "CreateDataSource":
                    XmlElement definicion = llamada["Definition", NsRS];
                    return Crear(Valor(llamada, "DataSource"), Valor(llamada, "Parent"), Boolean.Parse(Valor(llamada, "Overwrite")), new Elemento
                    {
                        Tipo = "DataSource",
                        Extension = Valor(definicion, "Extension"),
                        ConnectString = Valor(definicion, "ConnectString"),
                        CredentialRetrieval = Valor(definicion, "CredentialRetrieval")
                    });

                case "CreateCatalogItem":
                    XmlDocument xmlReporte = new XmlDocument();
                    try
                    {
                        xmlReporte.Load(new MemoryStream(Convert.FromBase64String(Valor(llamada, "Definition"))));
                    }
                    catch (XmlException ex)
                    {
                        throw new FallaRS("rsInvalidReportDefinition", "The definition of this report is not valid: " + ex.Message);
                    }
                    // Every CreateCatalogItem call here must carry a definition whose root is
                    // Report, whatever its ItemType, unlike the real server, which also accepts
                    // other item types such as datasets and resources with their own content.
                    if (xmlReporte.DocumentElement.LocalName != "Report")
                    {
                        throw new FallaRS("rsInvalidReportDefinition", "The definition of this report is not valid: its root element is not Report.");
                    }
                    return Crear(Valor(llamada, "Name"), Valor(llamada, "Parent"), Boolean.Parse(Valor(llamada, "Overwrite")), new Elemento { Tipo = Valor(llamada, "ItemType"), Definicion = xmlReporte });

                case "SetItemDataSources":
                    return AsignarOrigenes(Valor(llamada, "ItemPath"), llamada["DataSources", NsRS]);

                default:
                    throw new FallaRS("rsOperationNotSupported", "The operation " + llamada.LocalName + " is not supported.");
            }
        }

        /// <summary>
        /// Stores a new item under a folder. An item already at that path is replaced only when
        /// bSobrescribir is set and it is of the same type.
        /// </summary>
        private String Crear(String strNombre, String strPadre, Boolean bSobrescribir, Elemento nuevo)
        {
            Elemento padre;
            if (!catalogo.TryGetValue(strPadre, out padre) || padre.Tipo != "Folder")
            {
                throw new FallaRS("rsItemNotFound", "The item '" + strPadre + "' cannot be found.");
            }

            String strRuta = (strPadre == "/" ? "" : strPadre) + "/" + strNombre;
            Elemento existente;
            Boolean bExiste = catalogo.TryGetValue(strRuta, out existente);
            if (bExiste && (!bSobrescribir || existente.Tipo != nuevo.Tipo))
            {
                throw new FallaRS("rsItemAlreadyExists", "The item '" + strRuta + "' already exists.");
            }

            catalogo[strRuta] = nuevo;
            Console.WriteLine("{0} {1} {2}{3}", bExiste ? "Reemplazado" : "Creado", nuevo.Tipo, strRuta,
                nuevo.ConnectString == null ? "" : String.Format(" ({0}; {1}; {2})", nuevo.Extension, nuevo.ConnectString, nuevo.CredentialRetrieval));
            // The ItemInfo holds only Name and Path, unlike the real server, whose CatalogItem
            // also carries the item's ID, type name and other properties.
            return "<ItemInfo>" + Nodo("Name", strNombre) + Nodo("Path", strRuta) + "</ItemInfo>";
        }

        /// <summary>
        /// Links a report's data sources, by the names that its definition declares, to shared
        /// data sources of the catalog.
        /// </summary>
        private String AsignarOrigenes(String strRuta, XmlElement origenes)
        {
            Elemento reporte;
            if (!catalogo.TryGetValue(strRuta, out reporte) || reporte.Definicion == null)
            {
                throw new FallaRS("rsItemNotFound", "The item '" + strRuta + "' cannot be found.");
            }

            List<String> declarados = reporte.Definicion.GetElementsByTagName("DataSource", reporte.Definicion.DocumentElement.NamespaceURI).OfType<XmlElement>().Select(ds => ds.GetAttribute("Name")).ToList();
            foreach (XmlElement origen in origenes.ChildNodes.OfType<XmlElement>())
            {
                String strNombre = Valor(origen, "Name");
                if (!declarados.Contains(strNombre))
                {
                    throw new FallaRS("rsDataSourceNotFound", "The data source '" + strNombre + "' cannot be found in the report '" + strRuta + "'.");
                }

                // An entry without DataSourceReference, such as one with an embedded
                // DataSourceDefinition, is passed over without being stored, unlike the real
                // server, which saves that definition on the report.
                XmlElement referencia = origen["DataSourceReference", NsRS];
                if (referencia != null)
                {
                    String strReferencia = Valor(referencia, "Reference");
                    Elemento compartido;
                    if (!catalogo.TryGetValue(strReferencia, out compartido) || compartido.Tipo != "DataSource")
                    {
                        throw new FallaRS("rsItemNotFound", "The item '" + strReferencia + "' cannot be found.");
                    }
                    reporte.OrigenesDatos[strNombre] = strReferencia;
                    Console.WriteLine("Enlazado {0}: {1} -> {2}", strRuta, strNombre, strReferencia);
                }
            }
            return String.Empty;
        }

        private static String Valor(XmlElement padre, String strNombre)
        {
            XmlElement hijo = padre[strNombre, NsRS];
            return hijo == null ? null : hijo.InnerText;
        }

        private static String Nodo(String strNombre, String strValor)
        {
            return String.Format("<{0}>{1}</{0}>", strNombre, SecurityElement.Escape(strValor));
        }
    }
}
