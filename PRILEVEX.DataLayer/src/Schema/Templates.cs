/*
 * Maps one row of the templates table to an object and moves it through a fixed set of stored
 * procedures. Insert, Update and the static Delete and Get methods each prepare a named procedure
 * on a DataAccessProvider, bind the properties as parameters, and wrap a DataAccessException in a
 * data-layer exception; the three filtered list queries instead return an empty list. Rows come
 * back through FillFromRecord, which checks the column layout before copying values. A static
 * table lists the merge fields each template type offers, and the Render methods replace those
 * fields' placeholders in Subject, Body or TextBody after setting up a deferred render of the
 * active signature template.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer.Schema
{
/// <summary>
/// Each Set method assigns one property and returns this, so several properties can be set in a
/// single chained expression before Insert or Update.
/// </summary>
public class Templates : DataAccessAware, RecordFillable, IdAble
{
    /// <summary>
    /// The setter is protected, so outside code gets an Id only from Insert, from FillFromRecord
    /// when a row is read, or from the internal constructor.
    /// </summary>
    public int Id
    {
        get;
        protected set;
    }

    public TemplateType Type
    {
        get;
        set;
    }

    public Templates SetType(TemplateType type)
    {
        Type = type;
        return this;
    }

    public string Body
    {
        get;
        set;
    }

    public Templates SetBody(string body)
    {
        Body = body;
        return this;
    }

    public TemplateMode Mode
    {
        get;
        set;
    }

    public Templates SetMode(TemplateMode mode)
    {
        Mode = mode;
        return this;
    }

    public string Subject
    {
        get;
        set;
    }

    public Templates SetSubject(string subject)
    {
        Subject = subject;
        return this;
    }

    public string Sender
    {
        get;
        set;
    }

    public Templates SetSender(string sender)
    {
        Sender = sender;
        return this;
    }

    public string TextBody
    {
        get;
        set;
    }

    public Templates SetTextBody(string textBody)
    {
        TextBody = textBody;
        return this;
    }

    /// <summary>
    /// Passes a null provider to the base; the instance methods that reach the database use the
    /// base's underlyingDataAccessProvider, which this constructor does not supply.
    /// </summary>
    public Templates() : base((DataAccessProvider)null)
    {
    }

    public Templates(DataAccessProvider dataProvider)
        : base(dataProvider)
    {
    }

    /// <summary>
    /// Sets every column value, Id included, in the same order as the seven columns FillFromRecord
    /// expects.
    /// </summary>
    internal Templates(int id, TemplateType type, string body, TemplateMode mode, string subject, string sender, string textBody, DataAccessProvider dataProvider)
        : base(dataProvider)
    {
        Id = id;
        Type = type;
        Body = body;
        Mode = mode;
        Subject = subject;
        Sender = sender;
        TextBody = textBody;
    }

    /// <summary>
    /// Runs the insert procedure and reads its scalar result as the new id. That value is always
    /// returned, but Id is overwritten only when keepOldId is false, so with keepOldId true the
    /// returned value and Id can differ.
    /// </summary>
    public int Insert(bool keepOldId = false)
    {
        try
        {
            StoredProcedure ep = underlyingDataAccessProvider.PrepareStoredProcedure("mftTemplatesInsert");
            // Type and Mode are bound as single bytes, matching how FillFromRecord reads them back
            // with GetByte.
            ep.AddParam("type", DbType.Byte, Type);
            ep.AddParam("body", DbType.String, Body);
            ep.AddParam("mode", DbType.Byte, Mode);
            ep.AddParam("subject", DbType.String, Subject);
            ep.AddParam("sender", DbType.String, Sender);
            ep.AddParam("textBody", DbType.String, TextBody);
            int templateId = ep.ExecuteScalarToInt();
            if (!keepOldId)
            {
                Id = templateId;
            }
            return templateId;
        }
        catch (DataAccessException cwe)
        {
            throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftTemplatesInsert", cwe).ToDataLayerException();
        }
    }

    /// <summary>
    /// Sends all seven properties, with Id selecting the row. Exactly one affected row is required;
    /// zero (no row with that Id) or more than one raises a wrong-row-count error.
    /// </summary>
    public virtual void Update()
    {
        try
        {
            StoredProcedure ep = underlyingDataAccessProvider.PrepareStoredProcedure("mftTemplatesUpdate");
            ep.AddParam("id", DbType.Int32, Id);
            ep.AddParam("type", DbType.Byte, Type);
            ep.AddParam("body", DbType.String, Body);
            ep.AddParam("mode", DbType.Byte, Mode);
            ep.AddParam("subject", DbType.String, Subject);
            ep.AddParam("sender", DbType.String, Sender);
            ep.AddParam("textBody", DbType.String, TextBody);
            int rowsAffected = ep.ExecuteNonQuery();
            if (rowsAffected != 1)
            {
                throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftTemplatesUpdate", rowsAffected).ToDataLayerException();
            }
        }
        catch (DataAccessException cwe)
        {
            throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftTemplatesUpdate", cwe).ToDataLayerException();
        }
    }

    /// <summary>
    /// Reads the row for the current Id through the same provider and copies the six data
    /// properties onto this instance. Id itself is left unchanged, and this is returned for
    /// chaining.
    /// </summary>
    public virtual Templates Reload()
    {
        var fresh = GetById(Id, underlyingDataAccessProvider);
        Type = fresh.Type;
        Body = fresh.Body;
        Mode = fresh.Mode;
        Subject = fresh.Subject;
        Sender = fresh.Sender;
        TextBody = fresh.TextBody;
        return this;
    }

    /// <summary>
    /// Deletes by the current Id through the static overload; the object's properties are left as
    /// they were.
    /// </summary>
    public void Delete()
    {
        Delete(Id, underlyingDataAccessProvider);
    }

    /// <summary>
    /// Requires exactly one deleted row, so deleting an id that no longer exists yields zero rows
    /// and raises the wrong-row-count error rather than being ignored.
    /// </summary>
    internal static void Delete(int id, DataAccessProvider daProvider)
    {
        try
        {
            StoredProcedure ep = daProvider.PrepareStoredProcedure("mftTemplatesDelete");
            ep.AddParam("id", DbType.Int32, id);
            int rowsAffected = ep.ExecuteNonQuery();
            if (rowsAffected != 1)
            {
                throw MftContext.ForDataLayer.WrongNumberOfRowsAffectedByStoredProcedure("mftTemplatesDelete", rowsAffected).ToDataLayerException();
            }
        }
        catch (DataAccessException cwe)
        {
            throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftTemplatesDelete", cwe).ToDataLayerException();
        }
    }

    /// <summary>
    /// Returns the single row mapped by FillFromRecord. Unlike the filtered list queries, a
    /// data-access failure here is rethrown as a data-layer exception.
    /// </summary>
    internal static Templates GetById(int id, DataAccessProvider daProvider)
    {
        try
        {
            StoredProcedure ep = daProvider.PrepareStoredProcedure("mftTemplatesSelectById");
            ep.AddParam("id", DbType.Int32, id);
            return ep.ExecuteReaderToOne<Templates, FillerFromRecord<Templates>>();
        }
        catch (DataAccessException cwe)
        {
            throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftTemplatesSelectById", cwe).ToDataLayerException();
        }
    }

    /// <summary>
    /// A data-access failure is swallowed and turned into an empty list, so callers cannot tell a
    /// failed query from a type with no templates.
    /// </summary>
    internal static List<Templates> GetByType(TemplateType Type, DataAccessProvider daProvider)
    {
        try
        {
            StoredProcedure ep = daProvider.PrepareStoredProcedure("mftTemplatesSelectByType");
            ep.AddParam("type", DbType.Byte, Type);
            return ep.ExecuteReaderTo<Templates, FillerFromRecord<Templates>>();
        }
        catch (DataAccessException)
        {
            return new List<Templates>();
        }
    }

    /// <summary>
    /// Same empty-list-on-failure rule as GetByType, but filtered by mode.
    /// </summary>
    internal static List<Templates> GetByMode(TemplateMode Mode, DataAccessProvider daProvider)
    {
        try
        {
            StoredProcedure ep = daProvider.PrepareStoredProcedure("mftTemplatesSelectByMode");
            ep.AddParam("mode", DbType.Byte, Mode);
            return ep.ExecuteReaderTo<Templates, FillerFromRecord<Templates>>();
        }
        catch (DataAccessException)
        {
            return new List<Templates>();
        }
    }

    /// <summary>
    /// Filters on both columns at once; failures again give an empty list rather than an exception.
    /// </summary>
    internal static List<Templates> GetByTypeAndMode(TemplateType Type, TemplateMode Mode, DataAccessProvider daProvider)
    {
        try
        {
            StoredProcedure ep = daProvider.PrepareStoredProcedure("mftTemplatesSelectByTypeAndMode");
            ep.AddParam("type", DbType.Byte, Type);
            ep.AddParam("mode", DbType.Byte, Mode);
            return ep.ExecuteReaderTo<Templates, FillerFromRecord<Templates>>();
        }
        catch (DataAccessException)
        {
            return new List<Templates>();
        }
    }

    /// <summary>
    /// Unfiltered query; unlike the filtered ones, it rethrows failures wrapped in a data-layer
    /// exception.
    /// </summary>
    internal static List<Templates> GetAll(DataAccessProvider daProvider)
    {
        try
        {
            StoredProcedure ep = daProvider.PrepareStoredProcedure("mftTemplatesSelectAll");
            return ep.ExecuteReaderTo<Templates, FillerFromRecord<Templates>>();
        }
        catch (DataAccessException cwe)
        {
            throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftTemplatesSelectAll", cwe).ToDataLayerException();
        }
    }

    /// <summary>
    /// Explicit interface implementation, reached through FillerFromRecord when a reader maps rows
    /// to Templates. The record needs at least seven columns, named id, type, body, mode, subject,
    /// sender and textBody in that order; extra trailing columns are accepted and ignored.
    /// </summary>
    void RecordFillable.FillFromRecord(IDataRecord dataRecord)
    {
        if (dataRecord.FieldCount < 7)
        {
            throw MftContext.ForDataLayer.UnexpectedColumnCountFromStoredProcedure("Templates", "7", dataRecord.FieldCount.ToString()).ToDataLayerException();
        }
        // The string inequality operator compares ordinally and case-sensitively, so a column
        // returned as Id or TextBody fails this check.
        if (dataRecord.GetName(0) != "id" || dataRecord.GetName(1) != "type" || dataRecord.GetName(2) != "body" || dataRecord.GetName(3) != "mode" || dataRecord.GetName(4) != "subject" || dataRecord.GetName(5) != "sender" || dataRecord.GetName(6) != "textBody")
        {
            throw MftContext.ForDataLayer.UnexpectedColumnNameFromStoredProcedure("Templates").ToDataLayerException();
        }
        // A NULL column gives the type's default: 0 for Id, the zero-valued member for Type and
        // Mode, and null for the strings. Type and Mode are read as bytes and cast, so a stored
        // byte with no matching enum member still casts without error.
        Id = dataRecord[0] != DBNull.Value ? dataRecord.GetInt32(0) : default(int);
        Type = dataRecord[1] != DBNull.Value ? (TemplateType)dataRecord.GetByte(1) : default(TemplateType);
        Body = dataRecord[2] != DBNull.Value ? dataRecord.GetString(2) : null;
        Mode = dataRecord[3] != DBNull.Value ? (TemplateMode)dataRecord.GetByte(3) : default(TemplateMode);
        Subject = dataRecord[4] != DBNull.Value ? dataRecord.GetString(4) : null;
        Sender = dataRecord[5] != DBNull.Value ? dataRecord.GetString(5) : null;
        TextBody = dataRecord[6] != DBNull.Value ? dataRecord.GetString(6) : null;
    }

    /// <summary>
    /// Widens the int Id to long for IdAble.
    /// </summary>
    public long GetId()
    {
        return Id;
    }

    /// <summary>
    /// Maps each template type to the merge fields Render looks for, listed in the order Render
    /// processes them. Encryption and Signature map to empty lists, so rendering those types
    /// returns the text unchanged.
    /// </summary>
    private static readonly SortedDictionary<TemplateType, List<MergeField>> AvailableFieldsByTemplate = new SortedDictionary<TemplateType, List<MergeField>>
    {
        { TemplateType.AuthenticationGuestRegular,
            new List<MergeField>
            {
                MergeField.FromName,
                MergeField.FromEmail,
                MergeField.Message,
                MergeField.FileList,
                MergeField.TransferSubject,
                MergeField.OptionalMessage,
                MergeField.OptionalFileList,
                MergeField.Signature,
                MergeField.DownloadAuthenticationMode,
                MergeField.DaysUntilTransferExpiration,
                MergeField.DateWhenTransferExpires,
                MergeField.RemainingDownloads,
            }
        },
        { TemplateType.AuthenticationGuestUpload,
            new List<MergeField>
            {
                MergeField.InitialSenderName,
                MergeField.DateAndTime,
                MergeField.FileName,
                MergeField.TransferSubject,
                MergeField.Signature,
                MergeField.DownloadAuthenticationMode,
            }
        },
        { TemplateType.AuthenticationUser,
            new List<MergeField>
            {
                MergeField.ToNameGeneric,
                MergeField.FromName,
                MergeField.CreateAccountLink,
                MergeField.OptionalMessage,
                MergeField.Signature,
            }
        },
        { TemplateType.ConfirmationAccount,
            new List<MergeField>
            {
                MergeField.ToNameGeneric,
                MergeField.ActivationLink,
                MergeField.Signature,
            }
        },
        { TemplateType.ConfirmationResetPassword,
            new List<MergeField>
            {
                MergeField.ToName,
                MergeField.ResetPasswordLink,
                MergeField.UserName,
                MergeField.Signature,
            }
        },
        { TemplateType.Delivered,
            new List<MergeField>
            {
                MergeField.InitialSenderName,
                MergeField.DownloadedByName,
                MergeField.DateAndTime,
                MergeField.IpAddress,
                MergeField.FileName,
                MergeField.TransferSubject,
                MergeField.Signature,
                MergeField.RemainingDownloads,
                MergeField.FileExpirationDate
            }
        },
        { TemplateType.SuccessfulDownloadAnonymous,
            new List<MergeField>
            {
                MergeField.InitialSenderName,
                MergeField.DateAndTime,
                MergeField.IpAddress,
                MergeField.FileName,
                MergeField.TransferSubject,
                MergeField.Signature,
                MergeField.RemainingDownloads,
                MergeField.FileExpirationDate
            }
        },
        { TemplateType.Upload,
            new List<MergeField>
            {
                MergeField.InitialSenderName,
                MergeField.DateAndTime,
                MergeField.FileList,
                MergeField.TransferSubject,
                MergeField.Signature,
                MergeField.ExpiryDatesForEveryAttachment,
                MergeField.DownloadAuthenticationMode,
                MergeField.DaysUntilTransferExpiration,
                MergeField.DateWhenTransferExpires,
                MergeField.RemainingDownloads,
            }
        },
        { TemplateType.Encryption,
            new List<MergeField>
            {
            }
        },
        { TemplateType.Signature,
            new List<MergeField>
            {
            }
        },
    };

    /// <summary>
    /// Returns the stored list itself, not a copy, so adding to or removing from the result changes
    /// the fields that every later render of that type uses. A type with no entry throws
    /// KeyNotFoundException.
    /// </summary>
    public static List<MergeField> GetAvailableFieldsForTemplate(TemplateType templateType)
    {
        return AvailableFieldsByTemplate[templateType];
    }

    /// <summary>
    /// Renders the merged subject
    /// </summary>
    public string RenderSubject(MergeFieldData fieldData)
    {
        // The signature template never installs this hook, which keeps a signature from rendering
        // a signature inside itself. The lambda captures fieldData, and the signature template is
        // looked up only when the delegate is invoked, not here.
        if (Type != TemplateType.Signature)
        {
            fieldData.SignatureRender = () => GetSignatureTemplate().RenderSubject(fieldData);
        }

        return Render(fieldData, Subject);
    }

    /// <summary>
    /// Same pattern as RenderSubject, but renders Body, passes isRichText true through to each
    /// field's Render, and hooks the signature's rich body.
    /// </summary>
    public string RenderRichBody(MergeFieldData fieldData)
    {
        if (Type != TemplateType.Signature)
        {
            fieldData.SignatureRender = () => GetSignatureTemplate().RenderRichBody(fieldData);
        }

        return Render(fieldData, Body, isRichText: true);
    }

    /// <summary>
    /// Takes the first entry returned for active signature templates; when several are active,
    /// whichever comes first in that list is used.
    /// </summary>
    private Templates GetSignatureTemplate()
    {
        return Provider.TemplatesProvider.GetByTypeAndMode(TemplateType.Signature, TemplateMode.Active)[0];
    }

    /// <summary>
    /// Renders TextBody rather than Body, leaves isRichText false, and hooks the signature's plain
    /// body.
    /// </summary>
    public string RenderPlainBody(MergeFieldData fieldData)
    {
        if (Type != TemplateType.Signature)
        {
            fieldData.SignatureRender = () => GetSignatureTemplate().RenderPlainBody(fieldData);
        }

        return Render(fieldData, TextBody);
    }

    /// <summary>
    /// Fields are processed one at a time in table order. Each field's pass sees the text produced
    /// by earlier fields, so a value that contains a later field's placeholder is expanded by that
    /// later field.
    /// </summary>
    protected string Render(MergeFieldData fieldData, string template, bool isRichText = false)
    {
        // Throws KeyNotFoundException for a Type with no entry in AvailableFieldsByTemplate.
        List<MergeField> availableFields = GetAvailableFieldsForTemplate(Type);

        string mutableTemplate = template;

        foreach (MergeField field in availableFields)
        {
            string regexMatch;
            string rendered = string.Empty;

            // Each occurrence found is replaced and the search goes on after it, so a rendered
            // value that contains its own placeholder is not rendered again.
            while ((regexMatch = field.LocateFirstOccurence(mutableTemplate, out fieldData.FieldParameter)) != null)
            {
                // LocateFirstOccurence stores the match's parameter in fieldData.FieldParameter
                // just before Render is called with that same fieldData, so the two calls must
                // stay in this order for each match.
                string renderValue = field.Render(fieldData, isRichText);
                // The position is found again by an ordinal search for the matched text within the
                // remaining text.
                int position = mutableTemplate.IndexOf(regexMatch, StringComparison.Ordinal);
                // Example with a placeholder P that renders as Bob, on the text "Hi P and P!": the
                // first match gives rendered "Hi Bob" and leaves " and P!". The second gives "Hi
                // Bob and Bob" and leaves "!", and the join after the loop yields "Hi Bob and
                // Bob!".
                rendered += mutableTemplate.Substring(0, position) + renderValue;
                mutableTemplate = mutableTemplate.Substring(position + regexMatch.Length);
            }
            // Reattaches the unmatched tail so that the next field scans the whole text again.
            mutableTemplate = rendered + mutableTemplate;
        }

        return mutableTemplate;
    }

    public bool IsSenderEditable
    {
        // Every type except ReceiveFiles allows the sender to be edited.
        get { return Type != TemplateType.ReceiveFiles; }
    }
}
}
