/*
 * Turns the command-line arguments into a ClaseVO, with one CampoVO per Nombre:Tipo pair and a
 * fixed list of namespaces, and hands it to the generator's Controlador; the process returns 0
 * when all three calls succeed and 1 when any of them throws.
 */
using System;
using com.brimerel.fabricaSW.SAP.Componentes.GeneradorCodigo.Modelo.Controlador;
using com.brimerel.fabricaSW.SAP.Componentes.GeneradorCodigo.Modelo.VOs;

namespace com.brimerel.fabricaSW.SAP.Componentes.GeneradorCodigo.Ejemplo
{
    /// <summary>
    /// Ejemplo EspacioNombres Clase Nombre:Tipo [Nombre:Tipo ...]: looks for the class, creates it
    /// and looks for it again, printing each result, or the exception's message.
    /// </summary>
    public static class Program
    {
        public static int Main(String[] args)
        {
            ClaseVO unaClase = new ClaseVO();
            unaClase.EspacioNombres = args[0];
            unaClase.Nombre = args[1];
            // Fields start at args[2]. With fewer than two arguments, args[0] or args[1] throws
            // before the try, so that failure does not become exit code 1.
            for (int i = 2; i < args.Length; i++)
            {
                // For "a:b", Nombre is "a" and Tipo is "b". Text after a second colon is dropped,
                // and an argument with no colon throws here, outside the try.
                String[] lasPartes = args[i].Split(':');
                CampoVO unCampo = new CampoVO();
                unCampo.Nombre = lasPartes[0];
                unCampo.Tipo = lasPartes[1];
                unaClase.Campos.Add(unCampo);
            }
            unaClase.ColeccionUsing.AddRange(new String[] { "System", "System.Collections.Generic", "System.Reflection",
                "SAPbobsCOM", "Tree", "com.brimerel.fabricaSW.SAP.Componentes.Integracion.Modelo.VOs" });

            try
            {
                Console.WriteLine(Controlador.BuscarClase(unaClase));
                Console.WriteLine(Controlador.CrearClase(unaClase));
                Console.WriteLine(Controlador.BuscarClase(unaClase));
                return 0;
            }
            catch (Exception miExcepcion)
            {
                Console.WriteLine(miExcepcion.Message);
                return 1;
            }
        }
    }
}
