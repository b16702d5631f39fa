/*
 * Collects the text and fixed names used by the data designers. Captions, prompts, menu labels and
 * error messages are passed through C1Localizer.GetString. File names, suffixes, the registry path
 * and property names are plain literals, so those stay identical in every language. Every member
 * is an internal static readonly field with no instance state, so callers simply read the fields.
 */
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using System.ComponentModel.Design;
using C1.Util.Localization;

namespace C1.Data.Design
{
	internal class DesignerStrings
	{
		/// <summary>
		/// As static readonly initializers, these GetString calls run once, when DesignerStrings is
		/// first initialized, and their results do not change afterwards.
		/// </summary>
		internal static readonly string DataObjectsCaption = C1Localizer.GetString("C1 DataObjects");
		internal static readonly string DataAdapterExistsPrompt = C1Localizer.GetString("DataAdapter for this table already exists. Do you want to create a new one?");
		/// <summary>
		/// Starts with a space because it is appended after a name; for example, Orders plus this
		/// suffix reads "Orders - Business Logic Events".
		/// </summary>
		internal static readonly string BusinessLogicEventsSuffix = C1Localizer.GetString(" - Business Logic Events");
		internal static readonly string BusinessLogicEventsTitle = C1Localizer.GetString("Business Logic Events");
		/// <summary>
		/// This is a registry path rather than display text, so it is not passed through the
		/// localizer.
		/// </summary>
		internal static readonly string AssemblyFoldersRegistryKey = @"SOFTWARE\Microsoft\.NETFramework\AssemblyFolders\C1Studio";
		internal static readonly string SchemaDesignerTitle = C1Localizer.GetString("Schema Designer");
		internal static readonly string CreateBusinessLogicComponents = C1Localizer.GetString("Create Business Logic Components");
		internal static readonly string CreateDataAdapter = C1Localizer.GetString("Create DataAdapter");
		internal static readonly string SchemaDesignerRunningMessage = C1Localizer.GetString("Schema Designer is already running");
		internal static readonly string DesignerExecutableName = "C1.Data.Designer.exe"; //designer shell process
		/// <summary>
		/// Follows the usual .NET pattern of the executable name plus .config, so renaming
		/// DesignerExecutableName means renaming this value too.
		/// </summary>
		internal static readonly string DesignerConfigFileName = "C1.Data.Designer.exe.config"; //designer shell config
		/// <summary>
		/// Ends with a line break so that error text concatenated after it starts on its own line.
		/// </summary>
		internal static readonly string SchemaDesignerStartError = C1Localizer.GetString("Could not start Schema Designer. Error: \r\n");
		/// <summary>
		/// Ends with a space so that a connection type name can be appended directly, giving for
		/// example "...for connection type SqlConnection".
		/// </summary>
		internal static readonly string DataAdapterTypeNotFound = C1Localizer.GetString("Data adapter type not found for connection type ");
		internal static readonly string PropertyLockedWhileDesignerOpen = C1Localizer.GetString("This property cannot be changed while Schema Designer is open.");
		internal static readonly string TableLogicAdapterRequiresSqlMode = C1Localizer.GetString("C1TableLogic.DataAdapter property can be specified only if DbTable.DataMode = SqlBased.");
		internal static readonly string ExpressAdapterRequiresSelectText = C1Localizer.GetString("C1ExpressTable.DataAdapter property can be specified only if C1ExpressTable.SelectCommandText is not empty.");
		/// <summary>
		/// Has three placeholders, for file, directory and error, so String.Format must get at
		/// least three arguments or it throws FormatException.
		/// </summary>
		internal static readonly string DataObjectsAssemblyError = C1Localizer.GetString("Can't create data objects assembly. File: {0} Directory: {1} Error: {2}");
		internal static readonly string SchemaNotSavedError = C1Localizer.GetString("Error. Schema was not saved in the component.");
		internal static readonly string SaveExportXmlSchemaMenu = C1Localizer.GetString("Save Export XML Schema...");
		internal static readonly string SaveSchemaToFileTooltip = C1Localizer.GetString("Save schema to a file");
		internal static readonly string EditRelationsMenu = C1Localizer.GetString("Edit Relations...");
		internal static readonly string SaveSchemaMenu = C1Localizer.GetString("Save schema...");
		internal static readonly string DataExpressProductName = C1Localizer.GetString("VelteNor DataExpress");
		/// <summary>
		/// Each of these relation messages takes the relation name as its single {0} argument.
		/// </summary>
		internal static readonly string RelationParentChildMissing = C1Localizer.GetString("Please specify Parent and Child tables for relation {0}.");
		internal static readonly string RelationUsingFieldsMissing = C1Localizer.GetString("Please specify \"using fields of\" for composite table in relation {0}.");
		internal static readonly string RelationJoinsMissing = C1Localizer.GetString("Please specify joins for relation {0}.");
		internal static readonly string CompositeTableEditorMenu = C1Localizer.GetString("Composite Table Editor...");
		internal static readonly string EditFieldsMenu = C1Localizer.GetString("Edit Fields...");
		internal static readonly string RetrieveFieldsButton = C1Localizer.GetString("Retrieve Fields");
		internal static readonly string DeleteFieldsWarning = C1Localizer.GetString("Warning: All existing fields will be deleted. Proceed?");
		internal static readonly string InvalidTableNameTitle = C1Localizer.GetString("Invalid database table name");
		/// <summary>
		/// {0} is filled with a table name; the same holds for the two join messages that follow.
		/// </summary>
		internal static readonly string TableNameNotSpecified = C1Localizer.GetString("Database table name is not specified for table {0}.");
		internal static readonly string NoUnderlyingRelationError = C1Localizer.GetString("Internal error (normally, you should not see this message): No underlying relation for one or more view relations.");
		internal static readonly string TableJoinMissingError = C1Localizer.GetString("Table {0} does not have joins connecting it to its parent.");
		internal static readonly string InvalidJoinConditionError = C1Localizer.GetString("Invalid join condition for table {0}.");
		internal static readonly string CouldNotAddJoinError = C1Localizer.GetString("Could not add join. Check that table names are specified for this node and its parent.");
		internal static readonly string EditJoinTitle = C1Localizer.GetString("Edit join");
		internal static readonly string SelectTableFromListMessage = C1Localizer.GetString("Please select a table from the list.");
		/// <summary>
		/// Holds the same source text as DeleteFieldsWarning and DeleteExistingFieldsConfirm, so
		/// all three pass one identical string to GetString.
		/// </summary>
		internal static readonly string DeleteExistingFieldsPrompt = C1Localizer.GetString("Warning: All existing fields will be deleted. Proceed?");
		internal static readonly string DeleteExistingFieldsConfirm = C1Localizer.GetString("Warning: All existing fields will be deleted. Proceed?");
		internal static readonly string RetrieveFieldsError = C1Localizer.GetString("Could not retrieve fields. Make sure that ConnectionString or ConnectionComponent is specified.");
		internal static readonly string SqlFieldsCategory = C1Localizer.GetString("SQL fields");
		internal static readonly string CustomItemLabel = C1Localizer.GetString("<Custom...>");
		internal static readonly string BorlandProviderName = C1Localizer.GetString("Borland Data Provider");
		internal static readonly string ConnectionSuccessfulMessage = C1Localizer.GetString("Connection Successful");
		internal static readonly string UserDefinedItemLabel = C1Localizer.GetString("<user-defined>");
		internal static readonly string DataLinkDialogRunningMessage = C1Localizer.GetString("Data Link Properties dialog already running.");
		internal static readonly string EditConnectionItemLabel = C1Localizer.GetString("<Edit connection...>");
		
		//file and type names constants
		internal static readonly string DataObjectsSuffix = ".DataObjects";
		internal static readonly string AssemblyManagerName = "C1DataObjectsAssemblyManager"; //assembly that references all data objects
		/// <summary>
		/// Like the other file-name parts in this group, it is a literal and is never translated.
		/// </summary>
		internal static readonly string DllExtension = ".DLL";
		/// <summary>
		/// Appending this to a name such as Orders gives Orders_table; TableViewSuffix likewise
		/// gives Orders_tableView.
		/// </summary>
		internal static readonly string TableSuffix = "_table";
		internal static readonly string TableViewSuffix = "_tableView";
		internal static readonly string CompositeTableMarker = "C1_DATAEXPRESS_COMPOSITE";
		/// <summary>
		/// Unlike CustomItemLabel and the other angle-bracket labels above, this one is a literal
		/// and is not localized.
		/// </summary>
		internal static readonly string CompositeItemLabel = "<Composite...>";
		//constants related to the designer 
		internal static readonly string ConnectionStringProperty = "ConnectionString";
		internal static readonly string NewRelationName = "NewRelation";
		internal static readonly string NewViewRelationName = "NewViewRelation";
		internal static readonly string ExpressFieldName = "ExpressField";
		
		internal static readonly int ReverseRelationImageIndex = 1;
		internal static readonly int RelationImageIndex = 0;
		internal static readonly int ValueThree = 3;
		internal static readonly int ValueTwo = 2;
	}
}
