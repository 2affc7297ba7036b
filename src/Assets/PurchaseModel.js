[{"Key":"Unified","Caption":"统一采购"},{"Key":"Self","Caption":"自行采购"}]
