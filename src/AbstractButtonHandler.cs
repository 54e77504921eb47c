/*
 * Forwards a named button press to the scene's AbstractInputController, reusing one
 * InputReferences whose button name each call overwrites.
 */
using UnityEngine;
using UnityEngine.UI;
using UFE3D;

public class AbstractButtonHandler : MonoBehaviour {

    private InputEvents input;
    private AbstractInputController control;
    private InputReferences inputRef;

    public AbstractButtonHandler() 
    {
    }

    void Start()
    {
        control = FindObjectOfType<AbstractInputController>();
        inputRef = new InputReferences();
    }

    /// <summary>
    /// Start must run first, because control and inputRef are null until then.
    /// </summary>
    public void SetDown(string name)
    {
		inputRef.inputButtonName = name;
		control.ReadInput(inputRef);

    }
}
