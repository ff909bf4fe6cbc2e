using System;

namespace com.brimerel.fabricaSW.SAP.Componentes.Integracion.Modelo.VOs
{
    /// <summary>
    /// One property of an object and its value. A TipoPropiedad named CampoUsuario marks a user
    /// field, read and written through UserFields instead of the object's own property.
    /// </summary>
    public class PropiedadVO
    {
        #region Atributos

        private String nombre;
        private Object valor;
        private TipoVO tipopropiedad;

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

        public Object
        Valor
        {
            get
            {
                return valor;
            }

            set
            {
                valor = value;
            }
        }

        public TipoVO
        TipoPropiedad
        {
            get
            {
                return tipopropiedad;
            }

            set
            {
                tipopropiedad = value;
            }
        }

        #endregion

        #region Constructores

        public PropiedadVO()
        {
            Nombre = "";
            Valor = null;
            TipoPropiedad = new TipoVO();
        }
        #endregion
    }
}
