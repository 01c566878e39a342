/*
 * Exercises LitJson conversion. Start serializes a TestNullClass whose members are mostly null,
 * logs the JSON, and reports the integration test as passed whatever was written. The other public
 * Test methods parse ClassText into a JsonData tree or into ClassForJsonTest, or convert bare
 * values. Each turns a mismatch into a JsonException, which its catch logs before calling
 * IntegrationTest.Fail.
 */
using UnityEngine;
using System.Collections.Generic;
using SoccerVR;
using LitJson;
using System;

/// <summary>
/// Integration test for LitJson serialization of null members; Start passes after logging the
/// output.
/// </summary>
public class LitJsonTest : MonoBehaviour
{

    void Start()
    {
        // LitJson 0.19 always writes null members, so there is one output to log.
        TestNullObject();//测试空的对象或集合
        // Pass is reached unconditionally; only an exception thrown from ToJson would stop Start
        // before it.
        IntegrationTest.Pass();
    }
    /// <summary>
    /// Fixture that mixes null members, a string with a value and a dictionary holding a null
    /// value, so the logged text shows how each kind is written.
    /// </summary>
    public class TestNullClass
    {
        /// <summary>
        /// Left at its null default, as is list below.
        /// </summary>
        public string str;
        public List<string> list;
        public Dictionary<string, string> dir;
        /// <summary>
        /// An auto-property rather than a field, set to null explicitly in the constructor, so
        /// property handling is covered as well as field handling.
        /// </summary>
        public string strField { get; set; }
        /// <summary>
        /// The only string member with a non-null value.
        /// </summary>
        public string str2 = "str2";
        public TestNullClass()
        {
            strField = null;
            // The dictionary itself is non-null, but its single entry maps the key nullvalue to
            // null, covering a null value inside a collection.
            dir = new Dictionary<string, string>() { 
                {"nullvalue",null}
            };
        }
    }
    public void TestNullObject()
    {
        TestNullClass test = new TestNullClass();
        string ret = JsonMapper.ToJson(test);
        UnityEngine.Debug.Log(ret);
    }
    /// <summary>
    /// Shared input for the parse tests: a string, the int 1, the float 1.0 and an enum written by
    /// name as Enum2.
    /// </summary>
    private const string ClassText = "{ \"StringField\":\"string\",\"IntField\":1, \"FloatField\":1.0, \"EnumField\":\"Enum2\"}";

    protected enum EnumTest
    {
        Enum1,
        Enum2,
        Enum3
    }
    /// <summary>
    /// Target for the typed parse; its field names match the keys in ClassText, so each key maps
    /// onto one field.
    /// </summary>
    protected class ClassForJsonTest
    {
        public EnumTest EnumField;

        public float FloatField;

        public int IntField;

        public string StringField;
    }
    public void TestObjJsonToDefault()
    {
        try
        {
            // Untyped parse; each value is read back through JsonData's explicit conversion
            // operators.
            JsonData JsonDefault = JsonMapper.ToObject(ClassText);

            if ("string" != (string)JsonDefault["StringField"])
            {
                throw new JsonException("JsonMapper.ToObject string explicit convert error." + JsonDefault.ToJson());
            }
            if (1 != (int)JsonDefault["IntField"])
            {
                throw new JsonException("JsonMapper.ToObject int explicit convert error." + JsonDefault.ToJson());
            }
            // Exact equality works here because 1.0 is exactly representable as a float.
            if (1.0f != (float)JsonDefault["FloatField"])
            {
                throw new JsonException("JsonMapper.ToObject float explicit convert error." + JsonDefault.ToJson());
            }
            // In an untyped tree the enum stays a plain string, so it is compared with the enum
            // member's name rather than with the enum value.
            if (EnumTest.Enum2.ToString() != (string)JsonDefault["EnumField"])
            {
                throw new JsonException("JsonMapper.ToObject enum explicit convert error." + JsonDefault.ToJson());
            }
        }
        catch (Exception e)
        {
            // Any failure, including a conversion that throws, is logged here and marks the test
            // failed.
            Debug.LogException(e);
            IntegrationTest.Fail();
        }
    }
    public void TestObjJsonToSpecificClass()
    {
        try
        {
            // Typed parse, so the text Enum2 must be converted into EnumTest.Enum2 for the check
            // below.
            ClassForJsonTest jsonT = JsonMapper.ToObject<ClassForJsonTest>(ClassText);

            if ("string" != jsonT.StringField)
            {

                throw new JsonException(" JsonMapper.ToObject<ClassForJsonTest> explicit string convert error.");
            }
            if (1 != jsonT.IntField)
            {
                throw new JsonException(" JsonMapper.ToObject<ClassForJsonTest> explicit int convert error.");
            }
            if (1.0f != jsonT.FloatField)
            {
                throw new JsonException(" JsonMapper.ToObject<ClassForJsonTest> explicit float convert error.");
            }
            if (EnumTest.Enum2 != jsonT.EnumField)
            {
                throw new JsonException(" JsonMapper.ToObject<ClassForJsonTest> enum convert error.");
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            IntegrationTest.Fail();
        }
    }
    public void TestObjJsonToJsonData()
    {
        try
        {
            // Same input as TestObjJsonToDefault, but through the generic overload with JsonData
            // as the target type.
            JsonData jsonD = JsonMapper.ToObject<JsonData>(ClassText);

            // Reads through the IJsonWrapper getters instead of the casts used in
            // TestObjJsonToDefault.
            if ("string" != ((IJsonWrapper)jsonD["StringField"]).GetString())
            {

                throw new JsonException("JsonMapper.ToObject<JsonData> explicit string convert error." + jsonD.ToJson());
            }
            if (1 != ((IJsonWrapper)jsonD["IntField"]).GetInt())
            {
                throw new JsonException("JsonMapper.ToObject<JsonData> explicit int convert error." + jsonD.ToJson());
            }
            if (1.0f != (float)jsonD["FloatField"])
            {
                throw new JsonException("JsonMapper.ToObject<JsonData> explicit float convert error." + jsonD.ToJson());
            }
            if (EnumTest.Enum2.ToString() != (string)jsonD["EnumField"])
            {
                throw new JsonException("JsonMapper.ToObject<JsonData> enum convert error." + jsonD.ToJson());
            }

        }
        catch (Exception e)
        {
            Debug.LogException(e);
            IntegrationTest.Fail();
        }
    }
    public void TestValueJsonToJsonData()
    {
        try
        {

            JsonData jsonD = null;
            // Each bare value is converted on its own; the string case is compared with the text
            // still wrapped in quotes.
            jsonD = JsonDataContainer.ConvertToJsonData("\"string\"");
            if ("\"string\"" != ((IJsonWrapper)jsonD).GetString())
            {

                throw new JsonException("JsonMapper.ToObject<JsonData> explicit string convert error." + jsonD.ToJson());
            }
            jsonD = JsonDataContainer.ConvertToJsonData("1");
            if (1 != ((IJsonWrapper)jsonD).GetInt())
            {
                throw new JsonException("JsonMapper.ToObject<JsonData> explicit int convert error." + jsonD.ToJson());
            }
            jsonD = JsonDataContainer.ConvertToJsonData("1.0");
            // The float case uses the explicit cast rather than a wrapper getter.
            if (1.0f != (float)jsonD)
            {
                throw new JsonException("JsonMapper.ToObject<JsonData> explicit float convert error." + jsonD.ToJson());
            }

        }
        catch (Exception e)
        {
            Debug.LogException(e);
            IntegrationTest.Fail();
        }
    }

    public void TestSerialization()
    {
    }
}
