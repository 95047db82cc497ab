// Stands in for the game server's role renaming (the renaming card, item 391, used from the bag;
// ModifyRoleNameUI): the new name follows the rules a new role's name does (GameWorld.NameRst) and
// takes one card from the normal bag (its cell's new count goes out first); the result carries the
// name, or the code that refuses it (the create-role codes; the no-card refusal UNKNOW_ERROR).
using System.Collections.Generic;

public static class RenameHandlers
{
    private const ushort Card = 391;

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGMobileModifyRoleNameReq.wCmd] = OnRename;
    }

    private static void OnRename(GameConnection c, byte[] m)
    {
        CGMobileModifyRoleNameReq req = GameHandlers.Read(new CGMobileModifyRoleNameReq(), m);
        if (c.Role == null)
        {
            return;
        }
        string name = req.newName ?? string.Empty;
        GCMobileModifyRoleNameRst rst = new GCMobileModifyRoleNameRst { newName = name };
        GCBagRemoveItemRes used = null;
        lock (c.World.Lock)
        {
            int cell = BagHandlers.Cell(c.Role, Card);
            rst.rst = c.World.NameRst(name);
            if (rst.rst == (int)ERoleCreateRst.CREATE_SUC && cell < 0)
            {
                rst.rst = (int)ERoleCreateRst.UNKNOW_ERROR;
            }
            if (rst.rst == (int)EModifyRoleNameRst.EModifyRoleName_SUCCESS)
            {
                used = BagHandlers.Take(c, (int)BagType.Bag_Normal, (uint)cell, 1);
                c.Role.Name = name;
            }
        }
        if (used != null)
        {
            c.Send(used);
        }
        c.Send(rst);
    }
}
