/*
 * Declares the COM dispatch interfaces that managed code uses to drive the application's document
 * model: pages and their margins, sections, spreads, placed rectangles, and the metadata, PDF and
 * view preference objects. Every interface is marked InterfaceIsIDispatch, so each member call is
 * resolved by the DispId on its accessor or method and sent through IDispatch rather than through
 * a vtable slot. Objects are reached from one another: a Spread yields Pages, and a Page yields
 * Rectangles, MarginPreferences, AppliedSection and AllPageItems. Indexers and item methods hand
 * back untyped IDispatch objects that callers cast to the interface they expect. The collection
 * interfaces inherit IEnumerable so they can be walked with foreach.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InDesign
{
    /// <summary>
    /// Interface from the application's type library, declared here rather than embedded, so that
    /// callers and other assemblies can share it; the GUID must match the application's exactly or
    /// the cast of a COM object fails at run time.
    /// </summary>
    [ComImport]
    [Guid("EE964073-06C6-11D2-AAC9-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface MarginPreference
    {
        /// <summary>
        /// The getter and setter share one DispId, and IDispatch tells them apart as property-get
        /// versus property-put, so both accessors must keep the same number. Every read-write
        /// property in this file follows that rule.
        /// </summary>
        int ColumnCount
        {
            [DispId(1668246627)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1668246627)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }

        /// <summary>
        /// Typed as object and marshaled as a VARIANT, so the getter returns whatever type the
        /// application supplies and the caller must test or convert it before use. Bottom, Left and
        /// Right follow the same pattern.
        /// </summary>
        object Top
        {
            [DispId(1835102836)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1835102836)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object Bottom
        {
            [DispId(1835102818)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1835102818)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object Left
        {
            [DispId(1835102828)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1835102828)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object Right
        {
            [DispId(1835102834)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1835102834)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }

    /// <summary>
    /// Holds three read-write string properties, each marshaled as BSTR in both directions.
    /// </summary>
    [ComImport]
    [Guid("F50AB9D8-9C61-499E-9EAB-66FA113EF7D4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface MetadataPreference
    {
        /// <summary>
        /// A managed null assigned here is marshaled as a null BSTR rather than an empty string.
        /// </summary>
        string Author
        {
            [DispId(1298424181)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1298424181)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        string Description
        {
            [DispId(1885627763)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1885627763)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        string DocumentTitle
        {
            [DispId(1298429038)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1298429038)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

    /// <summary>
    /// A read-only collection that exposes only Count and an indexer, so it cannot add items. Its
    /// items come back untyped.
    /// </summary>
    [ComImport]
    [Guid("CF550CEA-6B35-47B3-9149-5819BF3E7F35")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Objects : IEnumerable
    {
        int Count
        {
            [DispId(1668183141)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// DispId 0 is the dispatch default member, so this indexer serves as the collection's item
        /// lookup. Index travels as a VARIANT, which lets the caller pass whatever key type the
        /// application accepts. The result is a bare IDispatch object that must be cast.
        /// </summary>
        object this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }

    /// <summary>
    /// Exposes a single property, held as a VARIANT, so its value type is set by the application
    /// and must be checked on read.
    /// </summary>
    [ComImport]
    [Guid("496F0BE0-7834-11D2-AAF0-00C04FA37726")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface PDFExportPreference
    {
        object PageRange
        {
            [DispId(1885566073)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1885566073)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }

    /// <summary>
    /// DefaultMember("Name") matches the DispId 0 on Name, so a late-bound read of the preset's
    /// default value yields its name.
    /// </summary>
    [ComImport]
    [Guid("A3736549-4F5C-11D2-AB07-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("Name")]
    public interface PDFExportPreset
    {
        string Name
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

    [ComImport]
    [Guid("A373654A-4F5C-11D2-AB07-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface PDFExportPresets : IEnumerable
    {
        int Count
        {
            [DispId(1668183141)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// Same lookup shape as in Objects: a VARIANT key and an untyped IDispatch result.
        /// </summary>
        object this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Returns the first entry as an untyped IDispatch object. What comes back for an empty
        /// collection is decided by the application, not here.
        /// </summary>
        [DispId(1718186611)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object FirstItem();
    }

    [ComImport]
    [Guid("A373654B-4F5C-11D2-AB07-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface PDFPlacePreference
    {
        int PageNumber
        {
            [DispId(1348955746)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1348955746)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }

        /// <summary>
        /// idPDFCrop is an enum declared elsewhere, and its value crosses IDispatch as its
        /// underlying integer.
        /// </summary>
        idPDFCrop PDFCrop
        {
            [DispId(1145463666)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1145463666)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }
    }

    [ComImport]
    [Guid("49173ED6-8B86-11D1-8065-0060B03C02E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("Name")]
    public interface Page
    {
        /// <summary>
        /// The last two parameters carry C# defaults (true and false), which the compiler fills in
        /// at each call site when they are omitted. The other four are required: In, From and
        /// Values are passed as VARIANTs, and By is an idResizeMethods value.
        /// </summary>
        [DispId(1935892844)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Resize([In][MarshalAs(UnmanagedType.Struct)] object In, [In][MarshalAs(UnmanagedType.Struct)] object From, [In] idResizeMethods By, [In][MarshalAs(UnmanagedType.Struct)] object Values, [In] bool ResizeIndividually = true, [In] bool ConsideringRulerUnits = false);

        /// <summary>
        /// Marshaled with UnmanagedType.Interface, so the caller receives an already typed
        /// MarginPreference and can use Top, Bottom, Left, Right and ColumnCount without a cast.
        /// </summary>
        MarginPreference MarginPreferences
        {
            [DispId(1768779888)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        string Name
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Returns the typed Section whose numbering and prefix properties are declared below.
        /// </summary>
        Section AppliedSection
        {
            [DispId(1399734628)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Returns the untyped Objects collection, so each item must be inspected before it is
        /// cast.
        /// </summary>
        Objects AllPageItems
        {
            [DispId(1632659305)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Marshaled as a VARIANT, so the caller must check what kind of object it holds.
        /// </summary>
        object Parent
        {
            [DispId(1885434469)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Returns the collection whose Add hands back a typed Rectangle.
        /// </summary>
        Rectangles Rectangles
        {
            [DispId(1919247219)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport]
    [Guid("49173ED7-8B86-11D1-8065-0060B03C02E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Pages : IEnumerable
    {
        int Count
        {
            [DispId(1668183141)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// At defaults to idLocationOptions.idUnknown, and Reference is optional with no default. A
        /// call with no arguments therefore sends that enum value plus Type.Missing, which COM
        /// receives as an omitted parameter. The new page comes back typed as Page.
        /// </summary>
        [DispId(1668441452)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Page Add([In][Optional][DefaultParameterValue(idLocationOptions.idUnknown)] idLocationOptions At, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Reference);

        /// <summary>
        /// DispId 0 makes this the default item lookup. The result is an IDispatch object to be
        /// cast to Page.
        /// </summary>
        object this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Like the indexer, it returns an untyped IDispatch object rather than a Page.
        /// </summary>
        [DispId(1818325876)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object LastItem();
    }

    [ComImport]
    [Guid("7761757A-D3DE-11D1-AAA6-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("Name")]
    public interface Rectangle
    {
        /// <summary>
        /// FileName is sent as a BSTR, and ShowingOptions defaults to false when omitted. The
        /// result is a VARIANT whose contents the caller must inspect.
        /// </summary>
        [DispId(1886151011)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Place([In][MarshalAs(UnmanagedType.BStr)] string FileName, [In] bool ShowingOptions = false);

        /// <summary>
        /// Takes a single idFitOptions value, sent as its underlying integer.
        /// </summary>
        [DispId(1718187107)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Fit([In] idFitOptions Given);

        /// <summary>
        /// Both arguments are optional VARIANTs. Either can be left out, and an omitted one is sent
        /// as Type.Missing.
        /// </summary>
        [DispId(1836021349)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Move([In][Optional][MarshalAs(UnmanagedType.Struct)] object To, [In][Optional][MarshalAs(UnmanagedType.Struct)] object By);

        /// <summary>
        /// Both accessors pass one VARIANT. A managed array assigned here is marshaled as a
        /// SAFEARRAY inside that VARIANT.
        /// </summary>
        object GeometricBounds
        {
            [DispId(1734504036)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1734504036)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Read and written as a COM interface pointer, so the value assigned must be an
        /// ObjectStyle object.
        /// </summary>
        ObjectStyle AppliedObjectStyle
        {
            [DispId(1634689651)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(1634689651)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
    }

    [ComImport]
    [Guid("7761757B-D3DE-11D1-AAA6-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("Item")]
    public interface Rectangles : IEnumerable
    {
        /// <summary>
        /// All three parameters are optional. At falls back to idLocationOptions.idUnknown, and
        /// Layer and Reference are sent as Type.Missing when omitted. The new frame is returned
        /// already typed as Rectangle.
        /// </summary>
        [DispId(1668441452)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Rectangle Add([In][Optional][MarshalAs(UnmanagedType.Struct)] object Layer, [In][Optional][DefaultParameterValue(idLocationOptions.idUnknown)] idLocationOptions At, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Reference);
    }

    [ComImport]
    [Guid("EE96406F-06C6-11D2-AAC9-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("Name")]
    public interface Section
    {
        /// <summary>
        /// A managed bool crosses IDispatch as a VARIANT_BOOL. The same holds for
        /// IncludeSectionPrefix.
        /// </summary>
        bool ContinueNumbering
        {
            [DispId(1399735156)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1399735156)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }

        bool IncludeSectionPrefix
        {
            [DispId(1399738488)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1399738488)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }

        /// <summary>
        /// Marshaled as an interface pointer in both directions, so assignment takes a Page
        /// obtained from this object model, such as one returned by Pages.Add.
        /// </summary>
        Page PageStart
        {
            [DispId(1399738471)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(1399738471)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// Read and written as a BSTR, like the other string properties here.
        /// </summary>
        string SectionPrefix
        {
            [DispId(1936746104)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1936746104)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

    [ComImport]
    [Guid("EE964070-06C6-11D2-AAC9-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("Item")]
    public interface Sections : IEnumerable
    {
        /// <summary>
        /// Reference is optional and is sent as Type.Missing when left out. The created section is
        /// returned typed as Section.
        /// </summary>
        [DispId(1668441452)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Section Add([In][Optional][MarshalAs(UnmanagedType.Struct)] object Reference);
    }

    [ComImport]
    [Guid("2407F2DA-4E36-11D1-8047-0060B03C02E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("Name")]
    public interface Spread
    {
        /// <summary>
        /// The entry point from a spread to its page collection, returned already typed as Pages.
        /// </summary>
        Pages Pages
        {
            [DispId(1885431667)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport]
    [Guid("2407F2DB-4E36-11D1-8047-0060B03C02E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("Item")]
    public interface Spreads : IEnumerable
    {
        /// <summary>
        /// Same parameter handling as Pages.Add: At defaults to idUnknown, and an omitted Reference
        /// goes as Type.Missing. The result is typed as Spread.
        /// </summary>
        [DispId(1668441452)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Spread Add([In][Optional][DefaultParameterValue(idLocationOptions.idUnknown)] idLocationOptions At, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Reference);
    }

    [ComImport]
    [Guid("EE964077-06C6-11D2-AAC9-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ViewPreference
    {
        /// <summary>
        /// idMeasurementUnits is an enum declared elsewhere. This property and
        /// VerticalMeasurementUnits each have their own DispId, so they are read and set
        /// independently.
        /// </summary>
        idMeasurementUnits HorizontalMeasurementUnits
        {
            [DispId(1752526452)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1752526452)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }

        idMeasurementUnits VerticalMeasurementUnits
        {
            [DispId(1987407476)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1987407476)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }
    }
}
