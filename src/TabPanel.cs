/*
 * Tags a panel with the category type it belongs to.
 */
using UnityEngine;
using Galvitix;

public class TabPanel : MonoBehaviour 
{
    public CategoryType PanelType;  
    
}
