using System;

namespace com.brimerel.fabricaSW.SAP.Componentes.GeneradorCodigo.Modelo.VOs
{
    /// <summary>
    /// Describes one field of the class to generate: Nombre names its field and property, and Tipo
    /// is the type that pau_Buscar_Relacion maps to a DI API object name.
    /// </summary>
    public class CampoVO
    {
        #region Atributos

        private String nombre;
        private String tipo;

        #endregion

        #region Propiedades

        public String
        Nombre
        {
            get
            {
                return nombre;
            }

            set
            {
                nombre = value;
            }
        }

        public String
        Tipo
        {
            get
            {
                return tipo;
            }

            set
            {
                tipo = value;
            }
        }

        #endregion

        #region Constructores

        public CampoVO()
        {
            Nombre = "";
            Tipo = "";
        }
        #endregion
    }
}
