using System;
using System.Collections.Generic;

namespace com.brimerel.fabricaSW.SAP.Componentes.Integracion.Modelo.VOs
{
    /// <summary>
    /// One DI API object, read or written by a generated class: NombreCompleto is its type's
    /// assembly-qualified name, TipoObjeto its dotted name and Propiedades its values by name.
    /// A template (EsPlantilla) is not written; Actualizar positions a line collection on
    /// NumeroLinea before writing, and Adicionar appends a line after it.
    /// </summary>
    public class ObjetoVO
    {
        #region Atributos

        private String nombrecompleto;
        private TipoObjetoVO tipoobjeto;
        private Dictionary<String, PropiedadVO> propiedades;
        private Boolean esplantilla;
        private Boolean actualizar;
        private Boolean adicionar;
        private Int32 numerolinea;

        #endregion

        #region Propiedades

        public String
        NombreCompleto
        {
            get
            {
                return nombrecompleto;
            }

            set
            {
                nombrecompleto = value;
            }
        }

        public TipoObjetoVO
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

        public Dictionary<String, PropiedadVO>
        Propiedades
        {
            get
            {
                return propiedades;
            }

            set
            {
                propiedades = value;
            }
        }

        public Boolean
        EsPlantilla
        {
            get
            {
                return esplantilla;
            }

            set
            {
                esplantilla = value;
            }
        }

        public Boolean
        Actualizar
        {
            get
            {
                return actualizar;
            }

            set
            {
                actualizar = value;
            }
        }

        public Boolean
        Adicionar
        {
            get
            {
                return adicionar;
            }

            set
            {
                adicionar = value;
            }
        }

        public Int32
        NumeroLinea
        {
            get
            {
                return numerolinea;
            }

            set
            {
                numerolinea = value;
            }
        }

        #endregion

        #region Constructores

        public ObjetoVO()
        {
            NombreCompleto = "";
            TipoObjeto = new TipoObjetoVO();
            Propiedades =
                new Dictionary<String, PropiedadVO>();
            EsPlantilla = false;
            Actualizar = false;
            Adicionar = false;
            NumeroLinea = 0;
        }
        #endregion

        #region Metodos

        /// <summary>
        /// A copy whose PropiedadVO entries are its own, so that values read into it leave this
        /// object as it is.
        /// </summary>
        public ObjetoVO Copiar()
        {
            ObjetoVO miCopia = (ObjetoVO)MemberwiseClone();
            miCopia.Propiedades =
                new Dictionary<String, PropiedadVO>();
            foreach (KeyValuePair<String, PropiedadVO> miPropiedad in Propiedades)
            {
                PropiedadVO unaPropiedad = new PropiedadVO();
                unaPropiedad.Nombre = miPropiedad.Value.Nombre;
                unaPropiedad.Valor = miPropiedad.Value.Valor;
                unaPropiedad.TipoPropiedad = miPropiedad.Value.TipoPropiedad;
                miCopia.Propiedades.Add(miPropiedad.Key, unaPropiedad);
            }
            return miCopia;
        }
        #endregion
    }
}
