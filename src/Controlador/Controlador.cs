/*
 * Static pass-through that hands a ClaseVO to ClaseDAO for lookup or creation and returns the
 * DAO's boolean result unchanged, with no state and no checks of its own.
 */
using com.brimerel.fabricaSW.SAP.Componentes.GeneradorCodigo.Modelo.VOs;
using com.brimerel.fabricaSW.SAP.Componentes.GeneradorCodigo.Modelo.DAOs;

namespace com.brimerel.fabricaSW.SAP.Componentes.GeneradorCodigo.Modelo.Controlador
{
    public static class Controlador
    {
        public static bool
            BuscarClase(ClaseVO unaClase)
        {
            return ClaseDAO.BuscarClase(unaClase);
        }

        public static bool
            CrearClase(ClaseVO unaClase)
        {
            return ClaseDAO.CrearClase(unaClase);
        }
    }
}
