using System;
using System.Collections.Generic;

namespace com.brimerel.fabricaSW.SAP.Componentes.Integracion.Modelo.VOs
{
    /// <summary>
    /// A DI API object and the objects reachable through its properties. Nombre is the object's
    /// name, dotted from its parent's for a dependent (such as "Documents.Lines"), Tipo its type,
    /// and Lista its own dependents. For a user field, Nombre is the field's name and TipoPropiedad
    /// is CampoUsuario.
    /// </summary>
    public class TipoPropiedadVO
    {
        public enum TiposObjetos
        {
            CampoUsuario
        }

        #region Atributos

        private String nombre;
        private TipoVO tipo;
        private String tipopropiedad;
        private List<TipoPropiedadVO> lista;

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

        public TipoVO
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

        public String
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

        public List<TipoPropiedadVO>
        Lista
        {
            get
            {
                return lista;
            }

            set
            {
                lista = value;
            }
        }

        #endregion

        #region Constructores

        public TipoPropiedadVO()
        {
            Nombre = "";
            Tipo = new TipoVO();
            TipoPropiedad = "";
            Lista =
                new List<TipoPropiedadVO>();
        }
        #endregion
    }
}
