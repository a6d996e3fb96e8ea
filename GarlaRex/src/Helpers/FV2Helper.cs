using Microsoft.CSharp;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace GarlaRex.Helpers
{
    public struct FV2Helper
    {
        /// <summary>
        /// Returns null on any failure; compile and invoke errors are swallowed, so callers cannot
        /// tell failure from a null result.
        /// </summary>
        public object RunTimeMethodCallingProcess(object[] parameters, string funName, string funCode, out string outparameter)
        {
            outparameter = string.Empty;
            object result = null;
            // A cached name skips compilation entirely, so changed funCode for the same funName is
            // ignored until the cache entry is removed.
            if (DynamicClassDictionary.ClassDic.Count > 0 && DynamicClassDictionary.ClassDic.ContainsKey(funName))
            {

                try
                {

                    object o = DynamicClassDictionary.ClassDic[funName];
                    MethodInfo m = null;
                    if (o != null)
                        m = o.GetType().GetMethod("Process");
                    if (m != null)
                    {
                        ParameterInfo[] prms = m.GetParameters();
                        // When Process declares more parameters than were passed, one empty string
                        // is appended per out parameter whose type name contains "String", so
                        // Invoke gets a matching count. Example: Process(int a, out string s)
                        // called with {5} becomes {5, ""}.
                        if (prms != null)
                            if (prms.Length != parameters.Length)
                            {
                                foreach (ParameterInfo parameterInfo in prms)
                                {
                                    // Equals needs an exact match, so a parameter with other
                                    // attribute flags besides Out is not padded.
                                    if (parameterInfo.Attributes.Equals(ParameterAttributes.Out))
                                    {
                                        if (parameterInfo.ParameterType.Name.ToString().Contains("String"))
                                            parameters = parameters.Concat(new string[] { "" }).ToArray();
                                    }
                                }
                            }
                        // Invoke writes out values back into the array, which is why the last
                        // element is read afterwards.
                        result = m.Invoke(o, parameters);
                        if (result != null)
                            outparameter = parameters[parameters.Count() - 1].ToString();
                    }
                }
                catch { }
            }
            else
            {
                try
                {
                    if (funCode != null && !string.IsNullOrEmpty(funCode) && funName != null && !string.IsNullOrEmpty(funName))
                    {
                        // Compiles the rule source against the 3.5 compiler with only these four
                        // framework assemblies referenced.
                        Dictionary<string, string> providerOptions = new Dictionary<string, string>
                      {
                         {"CompilerVersion", "v3.5"}
                      };
                        CSharpCodeProvider c = new CSharpCodeProvider(providerOptions);
                        CompilerParameters parameter = new CompilerParameters();
                        parameter.GenerateExecutable = false;
                        parameter.GenerateInMemory = true;
                        parameter.ReferencedAssemblies.Add("System.dll");
                        parameter.ReferencedAssemblies.Add("System.Data.dll");
                        parameter.ReferencedAssemblies.Add("System.Runtime.Serialization.dll");
                        parameter.ReferencedAssemblies.Add("System.Xml.dll");
                        string fs = funCode;
                        CompilerResults res = c.CompileAssemblyFromSource(parameter, fs);
                        if (res.Errors.Count != 0)
                            throw new Exception("Mission failed!");
                        else
                        {
                            // The rule source must declare a class Landevel inside a namespace
                            // named exactly funName.
                            object o = res.CompiledAssembly.CreateInstance(funName + ".Landevel");
                            // Guards against the name having been added between the first check
                            // and here.
                            if (!DynamicClassDictionary.ClassDic.ContainsKey(funName))
                            {
                                DynamicClassDictionary.ClassDic.Add(funName, o);
                            }

                            MethodInfo m = null;
                            if (o != null)
                                m = o.GetType().GetMethod("Process");
                            if (m != null)
                            {
                                ParameterInfo[] prms = m.GetParameters();
                                if (prms != null)
                                    if (prms.Length != parameters.Length)
                                    {
                                        foreach (ParameterInfo parameterInfo in prms)
                                        {
                                            if (parameterInfo.Attributes.Equals(ParameterAttributes.Out))
                                            {
                                                if (parameterInfo.ParameterType.Name.ToString().Contains("String"))
                                                    parameters = parameters.Concat(new string[] { "" }).ToArray();
                                            }
                                        }
                                    }
                                result = m.Invoke(o, parameters);
                                if (result != null)
                                    outparameter = parameters[parameters.Count() - 1].ToString();
                            }
                        }
                    }
                }
                catch (Exception)
                { }
            }
            return result;
        }

        /// <summary>
        /// Whether the function of this name is already compiled and kept, so that its source need
        /// not be read again.
        /// </summary>
        public bool CheckDynamicClassDictionaryExists(string funName)
        {
            return DynamicClassDictionary.ClassDic.ContainsKey(funName);
        }
    }
}
