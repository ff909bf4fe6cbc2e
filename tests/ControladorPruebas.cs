/*
 * Tests for the code generator, run against the stub SAP interfaces. Each test builds a ClaseVO
 * with NuevaClase and passes it to Controlador.CrearClase, which must run before BuscarClase can
 * report the class and before its library can be loaded. CrearYCargar then reads back the
 * generated source under Librerias and loads the compiled library by reflection, so the tests can
 * check which wrapper methods exist or are absent.
 */
using System;
using System.IO;
using System.Reflection;
using com.brimerel.fabricaSW.SAP.Componentes.GeneradorCodigo.Modelo.Controlador;
using com.brimerel.fabricaSW.SAP.Componentes.GeneradorCodigo.Modelo.VOs;
using Xunit;

namespace com.brimerel.fabricaSW.SAP.Componentes.GeneradorCodigo.Pruebas
{
    public class ControladorPruebas
    {
        public ControladorPruebas()
        {
            // The settings and the compile step find the DI API, Tree2.dll and Librerias/ here.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        /// <summary>
        /// The namespace is "Prueba" plus a 32-hex-digit GUID with no dashes, so every call targets
        /// a fresh folder under Librerias and no test sees another test's output. The class gets
        /// one field, Objeto, whose type is the SAP object named by unTipo.
        /// </summary>
        private static ClaseVO NuevaClase(String unNombre, String unTipo)
        {
            ClaseVO unaClase = new ClaseVO();
            unaClase.EspacioNombres = "Prueba" + Guid.NewGuid().ToString("N");
            unaClase.Nombre = unNombre;
            CampoVO unCampo = new CampoVO();
            unCampo.Nombre = "Objeto";
            unCampo.Tipo = unTipo;
            unaClase.Campos.Add(unCampo);
            unaClase.ColeccionUsing.AddRange(new String[] { "System", "System.Collections.Generic", "System.Reflection",
                "SAPbobsCOM", "Tree", "com.brimerel.fabricaSW.SAP.Componentes.Integracion.Modelo.VOs" });
            return unaClase;
        }

        /// <summary>
        /// Creates the class, checks that its source holds unaSentencia and loads its library.
        /// </summary>
        private static Type CrearYCargar(ClaseVO unaClase, String unaSentencia)
        {
            Assert.True(Controlador.CrearClase(unaClase));
            // The .cs and .dll written for the class share this base path: the namespace folder
            // plus the class name.
            String miRuta = "Librerias/" + unaClase.EspacioNombres + "\\" + unaClase.Nombre;
            Assert.Contains(unaSentencia, File.ReadAllText(miRuta + ".cs"));
            return Assembly.LoadFrom(miRuta + ".dll").GetType(unaClase.EspacioNombres + "." + unaClase.Nombre);
        }

        [Fact]
        public void BuscarClaseEncuentraSoloLaClaseCreada()
        {
            ClaseVO unaClase = NuevaClase("oInvoices", "oInvoices");
            // The namespace is new, so nothing exists yet; the same ClaseVO must be found once
            // CrearClase has run.
            Assert.False(Controlador.BuscarClase(unaClase));
            Controlador.CrearClase(unaClase);
            Assert.True(Controlador.BuscarClase(unaClase));
        }

        [Fact]
        public void CrearClaseEnvuelveDocumentsSinRemover()
        {
            // The stub IDocuments has Cancel and Close but no Remove, so the Documents wrapper is
            // expected to have Cancelar and a non-public Cerrar but no Remover. GetByKey is
            // expected to take a String, even though the stub's IDocuments.GetByKey takes an
            // Int32.
            Type miClase = CrearYCargar(NuevaClase("oOrders", "oOrders"), "this.Objeto.Lines.Add();");
            foreach (String miMetodo in new String[] { "Adicionar", "Actualizar", "Cancelar", "GetPropiedades", "SetPropiedades", "ActualizarCampoUsuario", "ObtenerCamposUsuario" })
            {
                Assert.NotNull(miClase.GetMethod(miMetodo));
            }
            Assert.NotNull(miClase.GetMethod("Cerrar", BindingFlags.NonPublic | BindingFlags.Instance));
            Assert.NotNull(miClase.GetMethod("AdicionarLineas", BindingFlags.NonPublic | BindingFlags.Instance));
            Assert.Null(miClase.GetMethod("Remover"));
            Assert.Equal(typeof(String), miClase.GetMethod("GetByKey").GetParameters()[0].ParameterType);
        }

        [Fact]
        public void CrearClaseEnvuelveBusinessPartnersConRemoverYLlaveDeTexto()
        {
            // The stub IBusinessPartners has Remove but no Cancel, hence Remover and no Cancelar.
            // Its key parameter is expected to be named unCardCode.
            Type miClase = CrearYCargar(NuevaClase("oBusinessPartners", "oBusinessPartners"),
                "this.Objeto.ContactEmployees.SetCurrentLine(unaLinea);");
            Assert.NotNull(miClase.GetMethod("Remover"));
            Assert.Null(miClase.GetMethod("Cancelar"));
            Assert.Equal("unCardCode", miClase.GetMethod("GetByKey").GetParameters()[0].Name);
        }

        [Fact]
        public void CrearClaseFallaConUnTipoSinRelacion()
        {
            // oItems is not a member of the stub BoObjectTypes enum, and CrearClase is expected to
            // fail with a NullReferenceException rather than a handled error.
            Assert.Throws<NullReferenceException>(() => Controlador.CrearClase(NuevaClase("oItems", "oItems")));
        }

        [Fact]
        public void CrearClaseFallaConElMensajeDelCompilador()
        {
            // The class name oPedidos is not a member of BoObjectTypes, while its field type
            // oOrders is valid. CrearClase must throw a plain Exception whose message names both
            // BoObjectTypes and oPedidos.
            Exception miExcepcion = Assert.Throws<Exception>(() => Controlador.CrearClase(NuevaClase("oPedidos", "oOrders")));
            Assert.Contains("BoObjectTypes", miExcepcion.Message);
            Assert.Contains("oPedidos", miExcepcion.Message);
        }
    }
}
