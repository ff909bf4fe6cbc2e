/*
 * Checks that ConsultarObjetosDependientes turns the stub Documents interface into a tree of
 * TipoPropiedadVO children. Each child is named by its dotted property path and carries its
 * assembly-qualified type name.
 */
using System;
using System.Linq;
using com.brimerel.fabricaSW.SAP.Componentes.Integracion.Modelo.Controlador;
using com.brimerel.fabricaSW.SAP.Componentes.Integracion.Modelo.VOs;
using SAPbobsCOM;
using Xunit;

namespace com.brimerel.fabricaSW.SAP.Componentes.GeneradorCodigo.Pruebas
{
    public class DependientesPruebas
    {
        [Fact]
        public void ConsultarObjetosDependientesDaNombresConPuntoYSusTipos()
        {
            TipoPropiedadVO unObjeto = new TipoPropiedadVO();
            unObjeto.Nombre = "Documents";
            unObjeto.Tipo.Nombre = typeof(Documents).AssemblyQualifiedName;

            TipoPropiedadVO miArbol = Controlador.ConsultarObjetosDependientes(unObjeto);

            // Documents declares nothing itself, so these two children come from the inherited
            // IDocuments. Sorting keeps the check independent of reflection order.
            Assert.Equal(new String[] { "Documents.Lines", "Documents.UserFields" }, miArbol.Lista.Select(x => x.Nombre).OrderBy(x => x));
            TipoPropiedadVO lasLineas = miArbol.Lista.Single(x => x.Nombre == "Documents.Lines");
            Assert.Equal(typeof(Document_Lines).AssemblyQualifiedName, lasLineas.Tipo.Nombre);
            Assert.Equal("Document_Lines", lasLineas.Tipo.NombrePropiedad);
            // IDocument_Lines also declares Count, yet Lines must have exactly one child,
            // UserFields, so the Int32 property is expected to be left out.
            Assert.Equal("Documents.Lines.UserFields.Fields", lasLineas.Lista.Single().Lista.Single().Nombre);
        }
    }
}
