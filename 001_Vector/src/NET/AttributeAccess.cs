/*
 * Answers attribute queries for one database object by combining the object's stored attribute
 * values with the database's attribute definitions. InitializeDataLink must run first: until then
 * every getter returns null, false or AttributeNotFound. Each lookup tries the object's stored
 * value by name first and takes the definition from that value. When there is no stored value it
 * falls back to the definition of that name and answers with the definition's default, but only if
 * the definition belongs to the same object type. Enum attributes are translated between text and
 * number through the definition's textual encodings, and VAttributeAccess creates and links one
 * instance per object on first request.
 */
using InternalStorage;
using System;
using Vector.COMdbLib;

namespace NET
{
    /*
    ********************************
    AttributeAccessBase class
    ********************************
    */
    internal class AttributeAccessBase : IAttributeAccess
    {
        /// <summary>
        /// Returns the value set given to InitializeDataLink, or null before it has run.
        /// </summary>
        public virtual IAttributeValueSet AttributeValues
        {
            get
            {
                IAttributeValueSet target = m_AttributeValueSet;
                if (null == (object)target)
                    return null;
                return target;
            }
        }
        /// <summary>
        /// The definitions of the whole database, covering every object type.
        /// </summary>
        public virtual IAttributeDefinitionSet AllAttributeDefinitions
        {
            get
            {
                IAttributeDefinitionSet target = m_AttributeDefinitionSet;
                if (null == (object)target)
                    return null;
                return target;
            }
        }
        /// <summary>
        /// Only the definitions whose object type equals m_BaseObjectType, filtered by the
        /// definition set on each call.
        /// </summary>
        public virtual IAttributeDefinitionSet AttributeDefinitionsOfObject
        {
            get
            {
                IAttributeDefinitionSet target = m_AttributeDefinitionSet;
                if (null == (object)target)
                    return null;
                return target.GetAttributeDefinitionsByObjectType(m_BaseObjectType);
            }
        }
        /// <summary>
        /// Reads an attribute as a number. A stored Int, Float, Hex or Enum value is returned as
        /// its NumberValue; a String attribute, or any other data type, yields
        /// AttributeWrongDataType with 0. valueOut is written on every path, so callers always get
        /// a defined number back.
        /// </summary>
        public virtual AttributeResult GetNumberValue(string attributeName, ref double valueOut)
        {
            IAttributeDefinition attribDef = null;
            IAttributeValue attribValue = null;
            IAttributeValueSet valueSet = m_AttributeValueSet;
            IAttributeDefinitionSet definitionSet = m_AttributeDefinitionSet;
            // Both sets are needed: the value set for stored values and the definition set for the
            // fallback to defaults.
            if ((null == (object)valueSet) || (null == (object)definitionSet))
            {
                AttributeResult result = AttributeResult.AttributeNotFound;
                valueOut = (double)0.0f;
                return result;
            }
            // A stored value brings its own definition, so the definition set is searched only
            // when the object has no value of that name.
            attribValue = valueSet.GetAttributeValueByName(attributeName);
            if (null == (object)attribValue)
            {
                attribDef = definitionSet.GetAttributeDefinitionByName(attributeName);
            }
            else
            {
                attribDef = attribValue.AttributeDefinition;
            }
            // No stored value: answer with the definition's default. The object-type check happens
            // only on this path; a stored value's definition is not compared with
            // m_BaseObjectType.
            if (null == (object)attribValue)
            {
                if (null == (object)attribDef)
                {
                    valueOut = (double)0.0f;
                    return AttributeResult.AttributeNotFound;
                }
                if (attribDef.ObjectType != m_BaseObjectType)
                {
                    valueOut = (double)0.0f;
                    return AttributeResult.AttributeWrongObjectType;
                }
                switch (attribDef.DataType)
                {
                    case COMdbLibDataType.kDtypInt:
                    case COMdbLibDataType.kDtypFloat:
                    case COMdbLibDataType.kDtypHex:
                        valueOut = attribDef.DefaultNumber;
                        return (AttributeResult.AttributeOK);
                    // An enum default is kept as text, so it is turned into a number by searching
                    // the encodings for that text; the result is the matching encoding's
                    // UpperBound. Example: DefaultString "On" with an encoding 1..1 named "On"
                    // gives 1.
                    case COMdbLibDataType.kDtypEnum:
                        long indexOut;
                        string text = attribDef.DefaultString;
                        indexOut = (long)0.0f;
                        EncodingResult res = attribDef.TextualEncodingAccess.GetTextualValueIndex(text, ref indexOut);
                        // An unknown default text still reports AttributeOK, with -1 as the value.
                        if (res != EncodingResult.EncodingOK)
                        {
                            valueOut = (-1);
                            return (AttributeResult.AttributeOK);
                        }
                        valueOut = indexOut;
                        return (AttributeResult.AttributeOK);

                    case COMdbLibDataType.kDtypString:
                        break;
                }
                valueOut = (double)0.0f;
                return AttributeResult.AttributeWrongDataType;
            }
            // Stored enum values are already numeric, so NumberValue is returned without
            // consulting the encodings.
            switch (attribDef.DataType)
            {
                case COMdbLibDataType.kDtypInt:
                case COMdbLibDataType.kDtypFloat:
                case COMdbLibDataType.kDtypEnum:
                case COMdbLibDataType.kDtypHex:
                    valueOut = attribValue.NumberValue;
                    return (AttributeResult.AttributeOK);
                case COMdbLibDataType.kDtypString:
                    break;
            }
            valueOut = (double)0.0f;
            return AttributeResult.AttributeWrongDataType;
        }
        /// <summary>
        /// Reads an attribute as text, using the same lookup order and object-type rule as
        /// GetNumberValue. valueOut is written on every path, as the empty string on failure.
        /// </summary>
        public virtual AttributeResult GetStringValue(string attributeName, ref string valueOut)
        {
            IAttributeDefinition attribDef = null;
            IAttributeValue attribValue = null;
            IAttributeValueSet valueSet = m_AttributeValueSet;
            IAttributeDefinitionSet definitionSet = m_AttributeDefinitionSet;
            int rawIdx;
            if ((null == (object)valueSet) || (null == (object)definitionSet))
            {
                AttributeResult result = AttributeResult.AttributeNotFound;
                valueOut = "";
                return result;
            }
            attribValue = valueSet.GetAttributeValueByName(attributeName);
            if (null == (object)attribValue)
            {
                attribDef = definitionSet.GetAttributeDefinitionByName(attributeName);
            }
            else
            {
                attribDef = attribValue.AttributeDefinition;
            }
            if (null == (object)attribValue)
            {
                if (null == (object)attribDef)
                {
                    valueOut = "";
                    return AttributeResult.AttributeNotFound;
                }
                if (attribDef.ObjectType != m_BaseObjectType)
                {
                    valueOut = "";
                    return AttributeResult.AttributeWrongObjectType;
                }
                // Enum and String defaults are both kept in DefaultString, so a default enum needs
                // no translation.
                switch (attribDef.DataType)
                {
                    case COMdbLibDataType.kDtypEnum:
                    case COMdbLibDataType.kDtypString:
                        valueOut = attribDef.DefaultString;
                        return (AttributeResult.AttributeOK);
                    case COMdbLibDataType.kDtypInt:
                    case COMdbLibDataType.kDtypFloat:
                    case COMdbLibDataType.kDtypHex:
                        break;
                }
                valueOut = (string.Empty);
                return AttributeResult.AttributeWrongDataType;
            }
            switch (attribDef.DataType)
            {
                case COMdbLibDataType.kDtypString:
                    valueOut = attribValue.StringValue;
                    return (AttributeResult.AttributeOK);
                // A stored enum holds a number that is truncated to int and looked up among the
                // encodings' ranges. Example: 2.7 becomes 2 and yields the text of the first
                // encoding whose LowerBound..UpperBound contains 2; -0.5 truncates to 0 and so
                // passes the negative check.
                case COMdbLibDataType.kDtypEnum:
                    rawIdx = (int)(attribValue.NumberValue);
                    if (rawIdx < 0)
                    {
                        valueOut = "";
                        return (AttributeResult.AttributeInvalidEnumValueIndex);
                    }
                    else
                    {
                        // An index that no encoding covers is reported as
                        // AttributeInvalidEnumValueIndex, the same result as a negative index.
                        EncodingResult result = attribDef.TextualEncodingAccess.GetTextualValue(rawIdx, ref valueOut);
                        if (result != EncodingResult.EncodingOK)
                        {
                            valueOut = "";
                            return (AttributeResult.AttributeInvalidEnumValueIndex);
                        }
                    }
                    return (AttributeResult.AttributeOK);
            }
            // Stored Int, Float and Hex values, and any other data type, end up here.
            valueOut = "";
            return AttributeResult.AttributeWrongDataType;
        }
        /// <summary>
        /// True when any definition of this name exists, whatever its object type.
        /// </summary>
        public virtual bool AttributeExists(string attributeName)
        {
            IAttributeDefinitionSet definitionSet = m_AttributeDefinitionSet;
            if (null == (object)definitionSet)
                return false;
            return (null != (object)(definitionSet.GetAttributeDefinitionByName(attributeName)));
        }
        /// <summary>
        /// Like AttributeExists but limited to definitions of this object's type, so a name defined
        /// only for another object type gives false.
        /// </summary>
        public virtual bool AttributeExistsForThisObjectType(string attributeName)
        {
            if (null == (object)m_AttributeDefinitionSet)
                return false;
            return (null != (object)(AttributeDefinitionsOfObject.GetAttributeDefinitionByName(attributeName)));
        }
        /// <summary>
        /// True only when the object has no stored value of this name and a definition for this
        /// object type exists, meaning the getters would answer with that definition's default.
        /// False before InitializeDataLink.
        /// </summary>
        public virtual bool IsAttributeDefault(string attributeName)
        {
            if (null == (object)m_AttributeDefinitionSet)
                return false;
            if (null != (object)(AttributeValues.GetAttributeValueByName(attributeName)))
                return false;
            return AttributeExistsForThisObjectType(attributeName);
        }
        public AttributeAccessBase()
        {
        }
        // The object's values and the definitions of its database; baseObjectType: the object's type of attributes.
        public void InitializeDataLink(COMdbLibObjectType baseObjectType, IAttributeValueSet attributeValueSet, IAttributeDefinitionSet attributeDefinitionSet, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            // No argument is checked; passing null sets makes the getters behave as if nothing was
            // linked.
            m_BaseObjectType = baseObjectType;
            m_AttributeValueSet = attributeValueSet;
            m_AttributeDefinitionSet = attributeDefinitionSet;
            m_DatabaseEnvironmentNET = databaseEnvironmentNET;
        }
        /// <summary>
        /// Performs the same value-then-definition lookup as the getters but hands back both
        /// results without checking object type or data type. When either set is missing, both ref
        /// arguments keep what the caller passed; otherwise refAttributeValue is overwritten, with
        /// null when no value exists.
        /// </summary>
        private void InternalGetAttribute(string attributeName, ref IAttributeValue refAttributeValue, ref IAttributeDefinition refAttributeDefinition)
        {
            IAttributeValue attribValue;
            IAttributeValueSet valueSet = m_AttributeValueSet;
            IAttributeDefinitionSet definitionSet = m_AttributeDefinitionSet;
            if ((null == (object)valueSet) || (null == (object)definitionSet))
            {
                return;
            }
            attribValue = valueSet.GetAttributeValueByName(attributeName);
            refAttributeValue = attribValue;
            if (null == (object)attribValue)
            {
                refAttributeDefinition = definitionSet.GetAttributeDefinitionByName(attributeName);
            }
            else
            {
                refAttributeDefinition = attribValue.AttributeDefinition;
            }
        }
        /* member variables */
        private COMdbLibObjectType m_BaseObjectType;
        /// <summary>
        /// The object's own stored values; attributes without an entry here fall back to their
        /// defaults.
        /// </summary>
        private IAttributeValueSet m_AttributeValueSet;
        /// <summary>
        /// The definitions of the whole database, used for defaults, existence checks and filtering
        /// by object type.
        /// </summary>
        private IAttributeDefinitionSet m_AttributeDefinitionSet;
        private DataManagement.IDatabaseEnvironmentNET m_DatabaseEnvironmentNET;
    }

    /*
    ********************************
    VAttributeAccess class
    ********************************
    */
    internal class VAttributeAccess : AttributeAccessBase, IDisposable
    {
        // The attribute access of an object, created on first use (when all objects of the database are initialized).
        internal static IAttributeAccess Get(ref VAttributeAccess attributes, COMdbLibObjectType baseObjectType, IAttributeValueSet attributeValueSet, IDatabase database, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            // An instance is created only while the caller's field is still null. Later calls
            // return that instance and ignore the other arguments, so
            // database.AttributeDefinitions is read only on the first call.
            if (attributes == null)
            {
                attributes = new VAttributeAccess();
                attributes.InitializeDataLink(baseObjectType, attributeValueSet, database.AttributeDefinitions, databaseEnvironmentNET);
            }
            return attributes;
        }
        /* protected: */
        protected virtual void Dispose(bool fullDispose)
        {
        }
        /// <summary>
        /// Dispose(true) dispatches to any override, and SuppressFinalize tells the runtime this
        /// object needs no finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
