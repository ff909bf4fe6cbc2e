// Stand-in for the SAP Business One DI API COM interop (Interop.SAPbobsCOM), which can't be had
// here: only the interfaces and enums that the generator reflects on and the generated classes
// call, in the interop's shape (each object <Object> derives from I<Object>, which holds the
// members). Nothing in this project creates these objects.
using System;

namespace SAPbobsCOM
{
    public enum BoObjectTypes
    {
        oBusinessPartners,
        oInvoices,
        oOrders
    }

    public enum BoFieldTypes
    {
        db_Alpha,
        db_Memo,
        db_Numeric,
        db_Date,
        db_Float
    }

    public interface ICompany
    {
        Object GetBusinessObject(BoObjectTypes Object);
        Int32 GetLastErrorCode();
        String GetLastErrorDescription();
    }

    public interface Company : ICompany
    {
    }

    public interface IDocuments
    {
        Int32 Add();
        Int32 Update();
        Int32 Remove();
        Int32 Cancel();
        Int32 Close();
        Boolean GetByKey(Int32 DocEntry);
        Document_Lines Lines { get; }
        UserFields UserFields { get; }
    }

    public interface Documents : IDocuments
    {
    }

    public interface IDocument_Lines
    {
        void SetCurrentLine(Int32 LineNum);
        void Add();
        Int32 Count { get; }
        UserFields UserFields { get; }
    }

    public interface Document_Lines : IDocument_Lines
    {
    }

    public interface IBusinessPartners
    {
        Int32 Add();
        Int32 Update();
        Int32 Remove();
        Boolean GetByKey(String CardCode);
        ContactEmployees ContactEmployees { get; }
        UserFields UserFields { get; }
    }

    public interface BusinessPartners : IBusinessPartners
    {
    }

    public interface IContactEmployees
    {
        void SetCurrentLine(Int32 LineNum);
        void Add();
        Int32 Count { get; }
    }

    public interface ContactEmployees : IContactEmployees
    {
    }

    public interface IUserFields
    {
        Fields Fields { get; }
    }

    public interface UserFields : IUserFields
    {
    }

    public interface IFields
    {
        Int32 Count { get; }
        Field Item(Object Index);
    }

    public interface Fields : IFields
    {
    }

    public interface IField
    {
        String Name { get; }
        BoFieldTypes Type { get; }
        Object Value { get; set; }
    }

    public interface Field : IField
    {
    }
}
