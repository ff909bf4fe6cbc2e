/*
 * Mutable data holder describing a class by its name, namespace, a list of CampoVO fields and a
 * list of using strings, exposed through plain get/set properties over private fields. The
 * constructor starts every instance with empty strings and empty lists, so callers can append
 * without null checks. The setters accept any value, including null.
 */
using System;
using System.Collections.Generic;

namespace com.brimerel.fabricaSW.SAP.Componentes.GeneradorCodigo.Modelo.VOs
{
    public class ClaseVO
    {
        #region Atributos

        private String nombre;
        private String espacionombres;
        /// <summary>
        /// The setter stores the caller's list reference as is, so later changes to that list show
        /// through Campos.
        /// </summary>
        private List<CampoVO> campos;
        private List<String> coleccionusing;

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
        EspacioNombres
        {
            get
            {
                return espacionombres;
            }

            set
            {
                espacionombres = value;
            }
        }

        public List<CampoVO>
        Campos
        {
            get
            {
                return campos;
            }

            set
            {
                campos = value;
            }
        }

        public List<String>
        ColeccionUsing
        {
            get
            {
                return coleccionusing;
            }

            set
            {
                coleccionusing = value;
            }
        }

        #endregion

        #region Constructores

        public ClaseVO()
        {
            Nombre = "";
            EspacioNombres = "";
            Campos =
                new List<CampoVO>();
            ColeccionUsing =
                new List<String>();
        }
        #endregion
    }
}
