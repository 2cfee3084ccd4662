/*
 * Evaluates a condition string as an AND of parts: AndCalc splits it on '&' and builds one
 * ConditionCalc per part, and Run passes a value to each part in order, stopping at the first
 * false. ConditionCalc compares the value with its stored value for "==" and "!=" and lets every
 * other operator pass.
 */
using UnityEngine;
using System.Collections.Generic;
public class AndCalc {

    List<ConditionCalc> _andCalcsList;

    public AndCalc(string condition,object variables)
    {
       _andCalcsList = new List<ConditionCalc>();
	   
	   // Each '&' is a separator and empty pieces are dropped, so "a&&b" gives "a" and "b"; an
	   // empty string gives no parts, and Run then returns true.
	   var conditions = condition.Split(new[]{'&','&'},System.StringSplitOptions.RemoveEmptyEntries);
	   
       foreach( var perCondition in conditions)
       {
           _andCalcsList.Add( new ConditionCalc(perCondition,variables));
       }
    }

    public bool Run(object value)
    {
        foreach( var perAndCalc in _andCalcsList)
        {
            if (!perAndCalc.Calc(value))
                return false;
        }
        return true;
    }
}

public class ConditionCalc
{
    const uint MAX_OPERATOR_LEN = 2;
    
    object _value;
    string _operator= string.Empty;
    public ConditionCalc(string condition, object variables)
    {
        TranslateOperator();
    }

    public void TranslateOperator()
    {

    }

    public bool Calc(object value)
    {
        switch (_operator)
        {
            case "==": 
                // Both sides are object, so this compares values with object.Equals.
                return object.Equals(value, _value);
            case "!=": 
                return !object.Equals(value, _value);
            default:
                return true;
        }
    }
	
	void TranslateValue(string str, object variables)
	{
    }


}
