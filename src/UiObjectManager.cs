/*
 * Static helpers that build a craft, character or pet by id through that type's own CreateObj
 * factory. Before returning the object, each moves its native object onto the Gui layer. A null
 * from the factory is returned as null and no layer change is made.
 */
using System;
using UnityEngine;

[Serializable]
public class UiObjectManager
{
    public UiObjectManager()
    {
    }

    public static CraftObject CreateCraft(int id)
    {
        CraftObject craft = CraftObject.CreateObj(id);
        if (craft == null)
        {
        	return null;
        }
        LayerManager.PutObj(craft.GetNativeObj(), Layer.Gui);
        return craft;
    }

    public static CharacterObject CreateCharacter(int id)
    {
        CharacterObject cha = CharacterObject.CreateObj(id);
        if (cha == null)
        {
        	return null;
        }
        LayerManager.PutObj(cha.GetNativeObj(), Layer.Gui);
        return cha;
    }

    public static PetObject CreatePet(int id)
    {
        PetObject pet = PetObject.CreateObj(id);
        if (pet == null)
        {
        	return null;
        }
        LayerManager.PutObj(pet.GetNativeObj(), Layer.Gui);
        return pet;
    }

    public virtual void Main()
    {
    }
}
