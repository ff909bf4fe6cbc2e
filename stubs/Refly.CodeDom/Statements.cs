// Stand-in for Refly.CodeDom, which NuGet does not serve: the statements that ClaseDAO builds.
// Each one holds a System.CodeDom statement; one object added in several places prints in each.
using System;
using System.CodeDom;
using System.Collections;
using Refly.CodeDom.Collections;
using Refly.CodeDom.Expressions;

namespace Refly.CodeDom.Statements
{
    public class Statement
    {
        internal CodeStatement Codigo;

        internal Statement(CodeStatement unCodigo)
        {
            Codigo = unCodigo;
        }
    }

    public class AssignStatement : Statement
    {
        public AssignStatement(Expression unDestino, Expression unValor)
            : base(new CodeAssignStatement(unDestino.Codigo, unValor.Codigo))
        {
        }
    }

    public class VariableDeclarationStatement : Statement
    {
        internal VariableDeclarationStatement(CodeVariableDeclarationStatement unaDeclaracion)
            : base(unaDeclaracion)
        {
        }

        public String Name
        {
            get
            {
                return ((CodeVariableDeclarationStatement)Codigo).Name;
            }
        }
    }

    public class TryCatchFinallyStatement : Statement
    {
        private StatementCollection bloque;
        private CatchClauseCollection capturas;

        internal TryCatchFinallyStatement(CodeTryCatchFinallyStatement unTry)
            : base(unTry)
        {
            bloque = new StatementCollection(unTry.TryStatements);
            capturas = new CatchClauseCollection(unTry.CatchClauses);
        }

        public StatementCollection Try
        {
            get
            {
                return bloque;
            }
        }

        public CatchClauseCollection CatchClauses
        {
            get
            {
                return capturas;
            }
        }
    }

    public class CatchClause
    {
        internal CodeCatchClause Codigo;
        private StatementCollection sentencias;

        internal CatchClause(CodeCatchClause unCatch)
        {
            Codigo = unCatch;
            sentencias = new StatementCollection(unCatch.Statements);
        }

        public StatementCollection Statements
        {
            get
            {
                return sentencias;
            }
        }

        /// <summary>
        /// The caught exception, to be read with Expr.Arg.
        /// </summary>
        public ParameterDeclaration LocalParam
        {
            get
            {
                return new ParameterDeclaration(new CodeParameterDeclarationExpression(Codigo.CatchExceptionType, Codigo.LocalName));
            }
        }
    }

    public class ConditionStatement : Statement
    {
        private StatementCollection verdaderas;
        private StatementCollection falsas;

        internal ConditionStatement(CodeConditionStatement unIf)
            : base(unIf)
        {
            verdaderas = new StatementCollection(unIf.TrueStatements);
            falsas = new StatementCollection(unIf.FalseStatements);
        }

        public StatementCollection TrueStatements
        {
            get
            {
                return verdaderas;
            }
        }

        public StatementCollection FalseStatements
        {
            get
            {
                return falsas;
            }
        }
    }

    public class IterationStatement : Statement
    {
        private StatementCollection sentencias;

        internal IterationStatement(CodeIterationStatement unBucle)
            : base(unBucle)
        {
            sentencias = new StatementCollection(unBucle.Statements);
        }

        public StatementCollection Statements
        {
            get
            {
                return sentencias;
            }
        }
    }

    /// <summary>
    /// CodeDom has no foreach: this prints a for loop over the collection's enumerator whose first
    /// statement declares the named local from Current.
    /// </summary>
    public class ForEachStatement : IterationStatement
    {
        private Expression local;

        internal ForEachStatement(String unTipo, String unNombre, Expression unaColeccion)
            : base(new CodeIterationStatement(
                new CodeVariableDeclarationStatement(typeof(IEnumerator), unNombre + "Enumerador",
                    new CodeMethodInvokeExpression(unaColeccion.Codigo, "GetEnumerator")),
                new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(unNombre + "Enumerador"), "MoveNext"),
                new CodeSnippetStatement("")))
        {
            Statements.Add(new VariableDeclarationStatement(new CodeVariableDeclarationStatement(unTipo, unNombre,
                new CodeCastExpression(unTipo, new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(unNombre + "Enumerador"), "Current")))));
            local = new Expression(new CodeVariableReferenceExpression(unNombre));
        }

        public StatementCollection Body
        {
            get
            {
                return Statements;
            }
        }

        public Expression Local
        {
            get
            {
                return local;
            }
        }
    }
}
