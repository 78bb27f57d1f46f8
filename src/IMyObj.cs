/*
 * Lets an object run one objCmd command with data passed by reference.
 */
using UnityEngine;

public interface IMyObj
{
    int RunCommand(objCmd nCmd, ref cmdData dt);
}
