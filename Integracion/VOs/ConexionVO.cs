using SAPbobsCOM;

namespace com.brimerel.fabricaSW.SAP.Componentes.Integracion.Modelo.VOs
{
    /// <summary>
    /// The shared company connection through which the generated classes create their DI API
    /// objects. The program that logs in to the company sets it.
    /// </summary>
    public class ConexionVO
    {
        #region Atributos

        private static Company compania;

        #endregion

        #region Propiedades

        public static Company
        Compania
        {
            get
            {
                return compania;
            }

            set
            {
                compania = value;
            }
        }

        #endregion
    }
}
