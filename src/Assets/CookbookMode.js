[{"Key":"Business","Caption":"企业配餐"},{"Key":"Carteen","Caption":"自建食堂"}]
