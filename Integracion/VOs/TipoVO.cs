using System;

namespace com.brimerel.fabricaSW.SAP.Componentes.Integracion.Modelo.VOs
{
    /// <summary>
    /// A DI API type: Nombre is its assembly-qualified name and NombrePropiedad its own name,
    /// so that "I" + NombrePropiedad names its interface.
    /// </summary>
    public class TipoVO
    {
        #region Atributos

        private String nombre;
        private String nombrepropiedad;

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
        NombrePropiedad
        {
            get
            {
                return nombrepropiedad;
            }

            set
            {
                nombrepropiedad = value;
            }
        }

        #endregion

        #region Constructores

        public TipoVO()
        {
            Nombre = "";
            NombrePropiedad = "";
        }
        #endregion
    }
}
