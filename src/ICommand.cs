/*
 * Empty marker interface; ICommandExecutor restricts its command type parameter to implementers of
 * it.
 */
using UnityEngine;

public interface ICommand
{

}
