/*
 * Covers add, read, update and delete for materials; every method forwards its request and
 * callback unchanged to the inherited generic Execute with its own remote method name, so the
 * calls are asynchronous and return before any response exists.
 */
using System;

namespace Canteen.Droid
{
    public class MaterialService : Service
    {
        public void GetMaterial(GetMaterialInfo.Request request, Action<Exception, GetMaterialInfo.Response> action)
        {
            this.Execute<GetMaterialInfo.Response>("GetMaterial", request, action);
        }

        public void AddMaterial(AddMaterialInfo.Request request, Action<Exception, AddMaterialInfo.Response> action)
        {
            this.Execute<AddMaterialInfo.Response>("AddMaterial", request, action);
        }

        public void UpdateMaterial(UpdateMaterialInfo.Request request, Action<Exception, UpdateMaterialInfo.Response> action)
        {
            this.Execute<UpdateMaterialInfo.Response>("UpdateMaterial", request, action);
        }

        public void DelMaterial(DelMaterialInfo.Request request, Action<Exception, DelMaterialInfo.Response> action)
        {
            this.Execute<DelMaterialInfo.Response>("DelMaterial", request, action);
        }
    }
}
