using System;

namespace com.brimerel.fabricaSW.SAP.Componentes.Integracion.Modelo.VOs
{
    /// <summary>
    /// The kind of an object: TipoObjeto is its dotted name, such as "Documents.Lines", which the
    /// generated ObtenerObjeto answers to.
    /// </summary>
    public class TipoObjetoVO
    {
        #region Atributos

        private String tipoobjeto;

        #endregion

        #region Propiedades

        public String
        TipoObjeto
        {
            get
            {
                return tipoobjeto;
            }

            set
            {
                tipoobjeto = value;
            }
        }

        #endregion

        #region Constructores

        public TipoObjetoVO()
        {
            TipoObjeto = "";
        }
        #endregion
    }
}
